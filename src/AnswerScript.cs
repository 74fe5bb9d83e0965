/*
 * Forwards an answer button press to the quiz manager, calling correct or wrong according to the
 * flag that QuizManager.SetAnswers sets.
 */
using UnityEngine;

public class AnswerScript : MonoBehaviour
{
    public bool isCorrect = false;
    public QuizManager quizManager;

    public void Answer()
    {
        if(isCorrect)
        {
            Debug.Log("Correct Answer!");
            quizManager.correct();

        }
        else 
        {
            Debug.Log("Wrong Answer!");
            quizManager.wrong();
        
        }
    }
}
