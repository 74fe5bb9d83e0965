/*
 * Runs a ten-question quiz. Each round picks a random QnA entry, fills the option buttons and
 * marks the right one, and AnswerScript reports back through correct or wrong. After ten rounds,
 * the score panel shows score/10. Exit passes 1 to GameManager for a perfect score or 0 otherwise,
 * then resets the quiz and hides its background.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

[System.Serializable]
public class QuestionsAndAnswers
{
    public string Question;
    public string[] Answers;
    /// <summary>
    /// One-based: 1 marks the first option button.
    /// </summary>
    public int CorrectAnswer;
}

public class QuizManager : MonoBehaviour
{
    public List<QuestionsAndAnswers> QnA;
    public GameObject[] options;
    public int currentQuestion;

    public GameObject Quizpanel;
    public GameObject GoPanel;
    public GameObject BackGround;

    public TextMeshProUGUI QuestionTxt;
    public TextMeshProUGUI ScoreTxt;


    int totalquestions = 0;
    public int score;
    public int Number;

    private void Start()
    {
        setQz();
    }
    public void setQz()
    {
        Number = 0;
        currentQuestion = 0;
        score = 0;
        // The limit of 10 is also written into generateQuestion and Exit.
        totalquestions = 10;
        GoPanel.SetActive(false);
        generateQuestion();
    }

    public void retry()
    {
        Quizpanel.SetActive(true);
        setQz();
    }

    public void GameOver()
    {
        Quizpanel.SetActive(false);
        GoPanel.SetActive(true);
        ScoreTxt.text = score + "/" + totalquestions;

    }

    public void correct()
    {
        score++;
        currentQuestion++;
        generateQuestion();
    }

    public void wrong()
    {
        currentQuestion++;
        generateQuestion();
    }

    void SetAnswers()
    {
        for (int i = 0; i < options.Length; i++)
        {
            options[i].GetComponent<AnswerScript>().isCorrect = false;
            TextMeshProUGUI buttonText = options[i].transform.GetChild(0).GetComponent<TextMeshProUGUI>();
            if(buttonText != null )
            {
                // Answers needs at least as many entries as there are option buttons.
                buttonText.text = QnA[currentQuestion].Answers[i];
            }
            if (QnA[currentQuestion].CorrectAnswer == i + 1)
            {
                options[i].GetComponent<AnswerScript>().isCorrect = true;
                
            }
        }
    }

    void generateQuestion()
    {
        if (Number < 10)
        {
            // Questions are drawn with replacement, so one can repeat within the ten.
            currentQuestion = Random.Range(0, QnA.Count);
            QuestionTxt.text = QnA[currentQuestion].Question;
            Number++;
            SetAnswers();
        }
        else if(Number == 10)
        {
            GameOver();
        }
    }

    public void Exit()
    {
        // Only a full 10 out of 10 earns the supply bonus.
        if (score == 10)
        {
            GameManager.instance.addScore(1);
        }
        else
        {
            GameManager.instance.addScore(0);
        }
        setQz();
        GoPanel.SetActive(false);
        BackGround.SetActive(false);
    }

}
