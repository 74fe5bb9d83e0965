/*
 * Singleton that holds the survival state (health, stamina, supplies, day, owned masks) and runs
 * each exploration turn. ExploreSelect rolls success, danger and mask gain for one map, may open
 * the quiz, and then spends one stamina. When stamina reaches zero, ExploreEnd notifies the
 * observer. DayEnd then advances the day, charges 5 supplies, refills stamina, redraws the per-map
 * rates and refreshes the mask icons. Masks pair with maps: mask 2*map adds a supply on success,
 * and mask 2*map+1 adds 10 points to the success chance.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake; any later copy destroys its own GameObject.
    /// </summary>
    public static GameManager instance;

    public const int MAX_STAMINA = 3;
    public const int MASK_COUNT = 10;
    public const int MAP_COUNT = 5;

    public int health = 100;
    public int stamina = MAX_STAMINA;
    public int supplies = 10;
    public int day = 1;
    /// <summary>
    /// Indexed by mask number; MaskDrag reads it to show or hide each icon, and GetAugmentSupply
    /// and GetAugmentRate read entries in pairs per map.
    /// </summary>
    public bool[] isMask = new bool[MASK_COUNT];
    public GameObject[] itemMask = new GameObject[MASK_COUNT];
    /// <summary>
    /// Percent success chance per map, built in Start as a permutation of 5, 10, 20, 40 and 80 and
    /// reshuffled every day.
    /// </summary>
    public float[] successRate;
    /// <summary>
    /// Per-map percent chance of a danger event, redrawn in 30 to 60 each day.
    /// </summary>
    public float[] dangerRate;
    /// <summary>
    /// Whether the map panel is open; MapBoutton toggles it and mirrors it every frame, and
    /// ExploreEnd clears it.
    /// </summary>
    public bool isMap;
    public bool isPlus = false;

    [SerializeField]
    private GameObject item;

    [SerializeField]
    private Observer observer;

    [SerializeField]
    private GameObject QuizBG;

    [SerializeField]
    private GameObject QuizPanel;

    [SerializeField]
    private int PlayerMaskIndex;

    /// <summary>
    /// Bonus added on each successful exploration; addScore sets it from the quiz result (1 for a
    /// perfect quiz, else 0), and DayEnd does not reset it.
    /// </summary>
    private int PointScore=0;

    

    private void Awake()
    {
        if (instance == null)
        { 
            instance = this;
        }else
        {
            Destroy(gameObject);
        }

    }

    private void Start()
    {


        for (int i = 0; i < MASK_COUNT; i++)
        {
            // Expects item to have at least MASK_COUNT children, each with its mask icon as first
            // child; this order matches MaskDrag's sibling-index numbering.
            itemMask[i] = item.transform.GetChild(i).GetChild(0).gameObject;
        }

        successRate = new float[] { 5, 10, 20, 40, 80 };
        dangerRate = new float[MAP_COUNT];

        // Rolled once here so that day 1 has rates before any map is selected.
        ShuffleSuccessRate();
        RandomizeDangerRate();
    }
    /// <summary>
    /// One turn on map mapIndex (0 to MAP_COUNT-1). The three rolls are independent, so a turn can
    /// both pay supplies and trigger danger. With MAX_STAMINA 3, the third call ends the day.
    /// </summary>
    public void ExploreSelect(int mapIndex)
    {
        TryExploreSuccess(mapIndex);
        TryDangerEvent(mapIndex);
        TryGetMask();
        OpenRandomQz(); //랜덤 퀴즈 오픈
        stamina--;

        // Checked after the danger roll, so health lost this turn can end the game at once.
        if(health <30)
        {
            GameOver();
        }

        if(stamina <= 0)
        {
            ExploreEnd();
        }
    }

    public void PlayerOnMask(int index)
    {
        PlayerMaskIndex = index;
    }

    //퀴즈 10%의 확률안에서 열림
    public void OpenRandomQz()
    {
        float quizChance = 10f;
        // A float roll in 0 to 100 gives about a 10% chance.
        if(Random.Range(0f, 100f) <= quizChance)
        {
            QuizBG.SetActive(true);
            QuizPanel.SetActive(true);
        }

    }

    //성공확률
    private void TryExploreSuccess(int mapIndex)
    {
        // Example: a 20% map with its odd mask owned gets 30, so a roll of 25 succeeds.
        float chance = successRate[mapIndex] + GetAugmentRate(mapIndex);
        if(Random.Range(0f, 100f) <= chance)
        {
            ExploreSuccess(mapIndex);
        }
    }

    //위기이벤트 확률
    private void TryDangerEvent(int mapIndex)
    {
        // Strict comparison, so a danger rate of 45 triggers only on rolls below 45.
        if(Random.Range(0f, 100f) < dangerRate[mapIndex])
        {
            DangerEvent();
        }
    }

    //마스크를 얻음
    private void TryGetMask()
    {
        // Only about 30% of turns go on to pick a mask.
        if(Random.value > 0.3f)
        {
            return;
        }

        // The first pass counts unowned masks to size the array, and the second collects their
        // indices, so the pick is uniform over unowned masks.
        int totalCount = 0;
        for(int i = 0; i < isMask.Length; i++)
        {
            if(!isMask[i])
            {
                totalCount++;
            }
        }

        if(totalCount == 0)
        {
            return;
        }

        int[] unownedIndex = new int[totalCount];
        int index = 0;

        for (int i = 0; i < isMask.Length; i++)
        {
            if (!isMask[i])
            {
                unownedIndex[index] = i;
                index++;
            }
        }

        // Integer Range excludes its upper bound, so every slot of unownedIndex can be chosen.
        int randomIndex = unownedIndex[Random.Range(0, unownedIndex.Length)];
        isMask[randomIndex] = true;
    }

    //위기이벤트 당첨시 진행
    private void DangerEvent()
    {
        // Integer Range(0, 3) yields 0, 1 or 2 with equal chance.
        switch(Random.Range(0, 3))
        {
            case 0:
                // Integer division rounds the loss down: 10 supplies become 10 - 3 = 7, and with
                // fewer than 3 supplies nothing is lost.
                supplies = supplies - (supplies / 3);
                break;
            case 1:
                // Removes 10 to 39 health.
                health -= Random.Range(10, 40);
                break;
            case 2:
                RemoveRandomMask();
                break;
        }
    }

    //마스크 이벤트
    private void RemoveRandomMask()
    {
        // Mirror of TryGetMask: counts owned masks, collects their indices and clears one at
        // random; with no owned mask nothing is lost.
        int totalCount = 0;
        for (int i = 0; i < isMask.Length; i++)
        {
            if (isMask[i])
            {
                totalCount++;
            }
        }

        if (totalCount == 0)
        {
            return;
        }

        int[] ownedIndex = new int[totalCount];
        int index = 0;

        for (int i = 0; i < isMask.Length; i++)
        {
            if (isMask[i])
            {
                ownedIndex[index] = i;
                index++;
            }
        }

        int randomIndex = ownedIndex[Random.Range(0, ownedIndex.Length)];
        isMask[randomIndex] = false;
    }

    //성공시 물자 획득
    private void ExploreSuccess(int mapIndex)
    {
        // Example: a 10% map gives 8, plus 1 with its even mask, plus a PointScore of 1, for 10
        // supplies.
        supplies = supplies + GetSupplyReward(mapIndex) + GetAugmentSupply(mapIndex) + PointScore;
        Debug.Log("얻은 물자 " + GetSupplyReward(mapIndex).ToString() + GetAugmentSupply(mapIndex).ToString() + PointScore.ToString());
    }

    //성공확률 기본 획득 물자
    public int GetSupplyReward(int mapIndex)
    {
        // The reward halves as the chance doubles: 5 gives 16, 10 gives 8, 20 gives 4, 40 gives 2
        // and 80 gives 1. The thresholds use the base rate, not the mask-boosted one.
        float rate = successRate[mapIndex];


        if(rate >= 80f)
        {
            return 1;
        }
        else if(rate >= 40f)
        {
            return 2;
        }
        else if(rate >= 20f)
        {
            return 4;
        }
        else if(rate >= 10f)
        {
            return 8;
        }
        else
        {
            return 16;
        }

    }

    //마스크에 따른 물자 추가 획득
    public int GetAugmentSupply(int mapIndex)
    {
        // Masks 0, 2, 4, 6 and 8 each add one supply to maps 0 to 4; with 10 entries, mapIndex
        // must stay below 5.
        if (!isMask[mapIndex*2])
        {
            return 0;
        }

        return 1;
    }

    //마스크에 따른 성공률 증가
    private float GetAugmentRate(int mapIndex)
    {
        // Masks 1, 3, 5, 7 and 9 add 10 percentage points to maps 0 to 4.
        if (!isMask[mapIndex*2+1])
        {
            return 0;
        }
        else
        {
            return 10f;
        }
    }
    //미니게임 점수계산
    public void addScore(int Score)
    {
        // Overwrites instead of adding, so only the latest quiz result counts.
        PointScore = Score;
    }

    //탐험하기 종료
    public void ExploreEnd()
    {
        // Clearing isMap lets MapBoutton.Update close the panel on the next frame; the observer
        // then resets listeners such as the worn-mask slot and open hover boards.
        isMap = false;
        observer.OnChange();

        //Day 증가 후 초기화
        DayEnd();
    }

    public void Healing()
    {
        // Adds 20 to 29 health, with no upper cap.
        health += Random.Range(20, 30);
        //Day 증가 후 초기화
        DayEnd();
    }

    //Day 증가 후 초기화
    private void DayEnd()
    {

        day ++;
        // Daily upkeep; if supplies end below 0, the check at the end returns to the title.
        supplies -= 5;
        stamina = MAX_STAMINA;

        ShuffleSuccessRate();
        RandomizeDangerRate();

        for (int i = 0; i < MASK_COUNT; i++)
        {
            // Syncs each icon's visibility with isMask after the day's gains and losses.
            itemMask[i].GetComponent<MaskDrag>().UpdateMask();
        }

        if (supplies < 0)
        {
            GameOver();
        }

    }


    private void ShuffleSuccessRate()
    {
        for (int i = 0; i < successRate.Length; i++)
        {
            // Fisher-Yates: each slot swaps with a random slot from itself to the end, giving a
            // uniform permutation of the five rates.
            int randomIndex = Random.Range(i, successRate.Length);

            float temp = successRate[i];
            successRate[i] = successRate[randomIndex];
            successRate[randomIndex] = temp;
    
        }
    }

    private void RandomizeDangerRate()
    {
        for (int i = 0; i < dangerRate.Length; i++)
        {
            dangerRate[i] = Random.Range(30f, 60f);
        }

    }

    private void GameOver()
    {
        // Shared exit for low health and negative supplies.
        SceneManager.LoadScene("TitleScene");
    }
    /// <summary>
    /// Read by UIFarmingMap to fill the hover board.
    /// </summary>
    public float GetSuccessRate(int index)
    {
        return successRate[index];
    }

    public float GetDangerRate(int index)
    {
        return dangerRate[index];
    }

}
