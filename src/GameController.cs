/*
 * Runs one level of a tower-defense style match: it picks the map from saved preferences, spawns
 * that map's prefab and keeps money, health, wave and enemy-count labels up to date. Other scripts
 * reach it through the static instan field and call AddMoney, AddHelth, SetWave and the display
 * methods as the match goes on. When health reaches zero, or YouWin is called, the static
 * isEndGame flag is set and the game is paused through ButtonGame. After a delay the shared
 * youLose panel opens as a win, fail or pause board, and on a win the star rating is stored. The
 * same panel coroutine also shuts the board again when it is already open.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
    [HideInInspector]
    public int mapIndex;
    /// <summary>
    /// Static, so it is reset in Awake; static values otherwise carry over into the next scene
    /// load.
    /// </summary>
    public static bool isEndGame;
    /// <summary>
    /// Cleared while the end/pause board is open and set again when the board closes.
    /// </summary>
    public bool isUseItem = true;
    /// <summary>
    /// Static counter, reset to zero in Awake for each new level.
    /// </summary>
    public static int numberFireCreacker;

    public bool isTutoItem6;

    [SerializeField]
    private List<string> idAchievement = new List<string>();

    [SerializeField]
    private int[] setMoney;

    [SerializeField]
    private float timeEndGame;
    [Range(0,20)]
    public int numberRoadRandom;// Random số lượng route đi

    [Range(0.01f,1)]
    public float widthRoad;// Độ rộng của khoảng cách giữa các route

    [SerializeField]
    private AudioClip clipWin; // clip win

    [SerializeField]
    private AudioClip clipStarWin;

    [SerializeField]
    private AudioClip clipFalse; // clip button false

    [SerializeField]
    private GameObject[] objectMap; // list map

    [SerializeField]
    public Color colorButtonFireNotMoney; // khi không đủ tiền, button fire sẽ bị thay đổi màu ở cả border, background

    [SerializeField]
    private GameObject youLose;

    private int money = 10; // money ban đâu Default = 10 tham số có thể điều chỉnh

    [SerializeField]
    public TextMesh textGetMoney;

    [SerializeField]
    public TextMesh textGetHealt;

    [SerializeField]
    private GameObject objectAlarm;
    [SerializeField]
    private GameObject alarmNewWaveEnemy;

    [SerializeField]
    private GameObject objHand;

    [SerializeField]
    private int helth = 30; // healt ban đầu Default = 30 tham số có thể điều chỉnh
    /// <summary>
    /// Health at level start, captured in Awake; GetStarMap rates the win against it.
    /// </summary>
    private int helthDefault;
    public List<ButtonFireSprite> buttonFireSprite = new List<ButtonFireSprite>();

    [SerializeField]
    private GameObject obj_BackgroundTextNumberEnemy;

    [SerializeField]
    private TextMesh labelMoney;
    [SerializeField]
    private TextMesh labelHealth;
    [SerializeField]
    private TextMesh labelWave;
    [SerializeField]
    private TextMesh labelCountTimeNextWave;
    [SerializeField]
    private TextMesh tex_NumberEnemyInWave;

    [SerializeField]
    private TextMesh labelMap;

    [SerializeField]
    private Sprite spriteWin;

    [SerializeField]
    private Sprite spritePause;

    [SerializeField]
    private Sprite spriteYouLose;

    private int wave = 1; // Xác định wave đang chơi

    private int numberMaveInMap; // Tham số điều chỉnh số lượng wave trong 1 map

    private int stepCoin = 5; // Số lượng coin nhận được khi hạ 1 enemy Default = 5 tham số có thể điều chỉnh

	private EnemyMoveController enemyMoveControllerScript; // Điều chỉnh enemy xuất hiện

    /// <summary>
    /// Largest enemy count seen in the current wave; it becomes the denominator of the counter and
    /// is reset by DisplayTimeNextWave.
    /// </summary>
    private int numberEnemyMaxInWave;

    public static GameController instan;

    public bool isOffHand;
    [SerializeField]
    private LayerMask layerFireCracker;
    [SerializeField]
    private List<Transform> lis_PosTutorialPut = new List<Transform>();

    public AudioClip clipNewWave;

    
    void Awake()
    {
        // SetMap must run first because the prefab index, the starting money and the map label
        // below all depend on mapIndex.
        SetMap();
        isEndGame = false;
        // The map prefab is spawned at its own stored position; the enemy controller is then found
        // as a child named "EnemyMoveController" of the new copy.
        GameObject map = Instantiate(objectMap[mapIndex - 1], objectMap[mapIndex - 1].transform.position, Quaternion.identity);
		enemyMoveControllerScript = map.transform.Find("EnemyMoveController").GetComponent<EnemyMoveController>(); 
        // Only the first controller becomes the shared instance; a later one leaves instan
        // pointing at the earlier object.
        if (instan == null)
        {
            instan = this;
        }
        numberFireCreacker = 0;
        // Copied before any damage is taken so the star rating has a full-health reference.
        helthDefault = helth;
        // Tints the buy buttons for the starting money at once, before any AddMoney call.
        DisplayMoneyEnoughBuyFire(money);
        labelMap.text = "Map " + mapIndex;
        // The achievement unlock is deferred by one second.
        Invoke("DelayUnlockAchievent", 1);
    }

    /// <summary>
    /// Shows "remaining/max" for the current wave. The max is raised before negatives are clamped,
    /// so calls with 8 and then 5 show "5/8", and a later call with -1 shows "0/8". The counter is
    /// only visible while EnemyMoveController.instan.isNewTurn is true.
    /// </summary>
    public void DisplayNumberEnemyInWave(int number, bool isSea)
    {
        if(number > numberEnemyMaxInWave)
        {
            numberEnemyMaxInWave = number;
        }

        if (number < 0)
        {
            number = 0;
        }

        if (EnemyMoveController.instan.isNewTurn == true)
        {
            tex_NumberEnemyInWave.text = string.Empty + number + "/" + numberEnemyMaxInWave;
            obj_BackgroundTextNumberEnemy.SetActive(true);
            labelCountTimeNextWave.gameObject.SetActive(false);
        }
        else
        {
            obj_BackgroundTextNumberEnemy.SetActive(false);
        }
    }

    /// <summary>
    /// Switches the HUD from the enemy counter to the countdown text and clears the stored max, so
    /// the next wave's counter starts fresh.
    /// </summary>
    public void DisplayTimeNextWave(string t)
    {
        numberEnemyMaxInWave = 0;
        tex_NumberEnemyInWave.text = string.Empty;
        obj_BackgroundTextNumberEnemy.SetActive(false);
        labelCountTimeNextWave.gameObject.SetActive(true);
        labelCountTimeNextWave.text = t;
    }

    /// <summary>
    /// Map 1 unlocks idAchievement[0], map 2 idAchievement[1], and so on; maps beyond the list
    /// unlock nothing.
    /// </summary>
    void DelayUnlockAchievent()
    {
        if(mapIndex - 1 < idAchievement.Count)
        {
            UnlockAchievement(mapIndex - 1);
        }
    }

    private void UnlockAchievement(int idIndex)
    {
        OnlineManager.UnlockAchievement(idAchievement[idIndex]);
    }

    public void SetNumberWaveMax(int numberWave)
    {
        numberMaveInMap = numberWave;
    }
    /// <summary>
    /// Set Map when on Awake
    /// </summary>
    private void SetMap()
    {
        // The saved "Map" preference defaults to 1 and is capped at the number of map prefabs.
        mapIndex = PlayerPrefs.GetInt("Map", 1);
        if(mapIndex > objectMap.Length)
        {
            mapIndex = objectMap.Length;
        }

        // With four entries in setMoney, maps 1 to 3 take setMoney[1] to setMoney[3], while map 4
        // and above start with 120.
        if(mapIndex < setMoney.Length)
        {
            money = setMoney[mapIndex];
        }
        else
        {
            money = 120;
        }
    }

    /// <summary>
    /// Called through Invoke from AddHelth; it pauses the game and opens the board in its "Fail"
    /// form.
    /// </summary>
    void YouLose() // Hàm xuất hiện khi thua
    {
        isEndGame = true;
        ButtonGame.instan.PauseGame(PauseType.endGame);
        StartCoroutine(ButtonWinPauseFail("Fail"));
    }

    private void SubmitScore(int score) // gửi điểm lên rank online
    {
        OnlineManager.RankSubmitScore(AdMobLeaderBoard.LEADERBOARD_ID, score);

    }

    /// <summary>
    /// The leaderboard score is the next map number. The "MapMax" preference defaults to 2, so a
    /// first win on map 1 gives 2 &gt;= 2: it stores 2 and submits it. A replay of a lower map
    /// gives a smaller value and submits nothing. The board itself opens after timeEndGame seconds.
    /// </summary>
    public void YouWin() // Hàm xuất hiện khi thắng
    {
        isEndGame = true;
        int mapMathPlaying = mapIndex + 1; // gửi lên leaderboard
        if(mapMathPlaying >= PlayerPrefs.GetInt("MapMax",2))
        {
            PlayerPrefs.SetInt("MapMax",mapMathPlaying);
            SubmitScore(mapMathPlaying);
        }
        Invoke("DelayYouWin", timeEndGame);
    }

    void DelayYouWin()
    {
        ButtonGame.instan.PauseGame(PauseType.endGame);
        StartCoroutine(ButtonWinPauseFail("Win"));
        print("YOU WIN");
    }

    public void PauseGameToSetting()
    {
        StartCoroutine(ButtonWinPauseFail("Pause"));
    }

    /// <summary>
    /// Toggles the youLose board. If it is hidden, the board opens in the form named by type
    /// ("Win", "Fail", anything else is pause) and item use is blocked. If it is already showing,
    /// it is hidden and item use is allowed again.
    /// </summary>
    IEnumerator ButtonWinPauseFail(string type) // Bảng hiển thị win, fail, pause
    {
        MenuButtonParameter.instan.PateColorTextNormal(textGetHealt);
        MenuButtonParameter.instan.PateColorTextNormal(textGetMoney);
        if (!youLose.activeInHierarchy)
        {
            isUseItem = false;
            isButtonYoulose = true;
            ButtonEndGame buttonEndGame = new ButtonEndGame();
            // On a win, the stars and button names are set before the 3-second wait, and the panel
            // appears only after it.
            if (type == "Win")
            {
                int numberStar = GetStarMap();
                // A replay keeps the better of its stars and the saved ones.
                PlayerPrefs.SetInt("NumberStar" + mapIndex, Mathf.Max(numberStar, PlayerPrefs.GetInt("NumberStar" + mapIndex, 0)));
                string[] nameButton = { buttonEndGame.nextMap, buttonEndGame.back, buttonEndGame.rate, buttonEndGame.faceBook };
                youLose.transform.GetChild(0).transform.GetChild(0).gameObject.transform.GetChild(0).GetComponent<TextMesh>().text = buttonEndGame.nextMap;
                FixButtonEndGame(nameButton, youLose.transform.GetChild(0).transform.GetChild(0).gameObject);

                yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(3));
                youLose.SetActive(true);
                CallSoundSingle(clipWin);
                youLose.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().sprite = spriteWin;
                youLose.transform.GetChild(0).transform.GetChild(1).gameObject.SetActive(false);
                // The star animation runs as its own coroutine, so this one does not wait for it.
                StartCoroutine(DisplayStarWin(youLose.transform.GetChild(1).gameObject));
                yield return null;
            }
            else if (type == "Fail")
            {
                MenuButtonParameter.instan.PateColorTextNormal(textGetHealt);
                MenuButtonParameter.instan.PateColorTextNormal(textGetMoney);
                youLose.SetActive(true);
                CallSoundSingle(clipFalse);
                youLose.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().sprite = spriteYouLose;
                string[] nameButton = { buttonEndGame.restartMission, buttonEndGame.back, buttonEndGame.rate, buttonEndGame.faceBook };
                FixButtonEndGame(nameButton, youLose.transform.GetChild(0).transform.GetChild(0).gameObject);
                // Here the panel is already visible, so this wait only delays the coroutine's end.
                yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(3));
            }
            else
            {
                // In the pause form, the health and money texts get the "can choose" colour only
                // when AdUnity reports a loaded video; otherwise they get the normal colour.
                if (AdUnity.instan.isLoadVideo() == false)
                {
                    MenuButtonParameter.instan.PateColorTextNormal(textGetHealt);
                    MenuButtonParameter.instan.PateColorTextNormal(textGetMoney);
                }
                else
                {
                    MenuButtonParameter.instan.PateColorTextCanChose(textGetHealt);
                    MenuButtonParameter.instan.PateColorTextCanChose(textGetMoney);
                }
                youLose.SetActive(true);
                youLose.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().sprite = spritePause;
                string[] nameButton = { buttonEndGame.restartMission, buttonEndGame.back, buttonEndGame.rate, buttonEndGame.faceBook };
                FixButtonEndGame(nameButton, youLose.transform.GetChild(0).transform.GetChild(0).gameObject);
            }

        }
        else
        {
            isButtonYoulose = false;
            isUseItem = true;
            youLose.SetActive(false);
        }
    }
    void ShowFullBanner()
    {
        try
        {
            AdMobClass.instan.ShowFullBanner();
        }
        catch
        {
            print("Dang play o unity");
        }
    }
    /// <summary>
    /// True while the board was opened by ButtonWinPauseFail; OnOffYouLose does nothing otherwise.
    /// </summary>
    private bool isButtonYoulose;

    public void OnOffYouLose(bool isOn) // Bật tắt bảng youlose khi click next map vào native.
    {
        if (isButtonYoulose)
        {
            if (isOn)
            {
                youLose.SetActive(true);
            }
            else
            {
                youLose.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Sets the label of child i and renames child i to nameButton[i]. The parent needs at least as
    /// many children as there are names (four at every call here). With isText false, only the
    /// names change.
    /// </summary>
    void FixButtonEndGame(string[] nameButton, GameObject parentButtonEndGame, bool isText = true) // Thay đổi name và text các button khi Win, Fail, Pause
    {
        for (int i = 0; i < nameButton.Length; i++)
        {
            if (isText)
            {
                parentButtonEndGame.transform.GetChild(i).GetComponent<TextMesh>().text = nameButton[i];
            }
            parentButtonEndGame.transform.GetChild(i).name = nameButton[i];
        }
    }

    /// <summary>
    /// Integer maths with a default of 30: health 30 or more gives 3 stars, 21 to 29 gives 2 (since
    /// 30*2/3 = 20), and 20 or less gives 1.
    /// </summary>
    int GetStarMap() // Hàm xem số lượng sao khi win
    {
        int star = 1;
        if(helth >= helthDefault)
        {
            star = 3;
        }
        else if(helth > helthDefault * 2 / 3)
        {
            star = 2;
        }
        return star;
    }

    /// <summary>
    /// After a 1.68 s wait, it shows star children 0 to numberStar-1 one by one, each with a sound
    /// and a 0.368 s gap. It then waits 0.8 s and shows the full-screen ad. The do-while is safe
    /// here because GetStarMap never returns less than 1.
    /// </summary>
    IEnumerator DisplayStarWin(GameObject starParent)
    {
        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(1.68f));
        int numberStar = GetStarMap();
        int i = 0;
        do
        {
            starParent.transform.GetChild(i).gameObject.SetActive(true);
            CallSoundSingle(clipStarWin);
            yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.368f));
            i++;
        }
        while (i < numberStar);

        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.8f));
        // Any exception from the ad call is caught and printed, so the star sequence still ends
        // normally.
        ShowFullBanner();
        
    }

    /// <summary>
    /// Negative m is spending. Every call refreshes the labels and the buy-button tints, but only
    /// positive amounts are added to moneyTotal.
    /// </summary>
    public void AddMoney(int m)// thêm tiền
    {
        money += m;
        UiGame.instan.SpringyObj(labelMoney.gameObject, new Vector3(1.4f, 1.4f, 0f), 0.1f);
        DisplayText();
        DisplayMoneyEnoughBuyFire(money);
        if (m > 0)
        {
            moneyTotal += m;
        }
    }

    /// <summary>
    /// Running sum of money earned this level; spending never lowers it.
    /// </summary>
    private int moneyTotal;
    public int GetMoneyTotal()
    {
        return moneyTotal;
    }

    public void SetWave(int w)// đặt wave
    {
        wave = w;
        DisplayText();
    }

    public void CallNextWave()// apply lệnh callwave()
    {
        enemyMoveControllerScript.CallWave();
    }

    /// <summary>
    /// Health is clamped at 0. isEndGame is set at once so other code can stop, while YouLose
    /// itself waits timeEndGame seconds.
    /// </summary>
    public void AddHelth(int h)// thêm health
    {
        helth += h;
        UiGame.instan.SpringyObj(labelHealth.gameObject, new Vector3(1.4f, 1.4f, 0f), 0.1f);
        if (helth <= 0)
        {
            helth = 0;
            isEndGame = true;
            Invoke("YouLose", timeEndGame);
        }
        DisplayText();
    }

    public int GetMoney()// ghi số tiền
    {
        return money;
    }

    /// <summary>
    /// Shows the alarm object for 1.86 seconds and then hides it through OffAlarm.
    /// </summary>
    public void Alarm()
    {
        objectAlarm.SetActive(true);
        Invoke("OffAlarm", 1.86f);
    }

    public void OnOffAlarm(string type)
    {
        // Any string other than "On" hides the new-wave alarm.
        if (type == "On")
        {
            alarmNewWaveEnemy.SetActive(true);
        }
        else
        {
            alarmNewWaveEnemy.SetActive(false);
        }
        
    }
    void OffAlarm()
    {
        objectAlarm.SetActive(false);
    }

    /// <summary>
    /// Money 45, wave 2 of 10 and health 30 give "45$", "WAVE 2/10" and "30".
    /// </summary>
    public void DisplayText()
    {
        labelMoney.text = string.Empty + money + "$";
        labelWave.text = "WAVE " + wave + "/" + numberMaveInMap;
        labelHealth.text = string.Empty + helth;
    }

    /// <summary>
    /// With money 40, a button costing 50 gets the not-enough-money colour, with its alpha forced
    /// to 1 by the three-argument Color; a button costing 40 or less is white.
    /// </summary>
    void DisplayMoneyEnoughBuyFire(int money)
    {
        foreach(ButtonFireSprite obj in buttonFireSprite)
        {
            if(money < obj.moneyBuy)
            {
                obj.buttonBuyFire.GetComponent<UITexture>().color = new Color(colorButtonFireNotMoney.r, colorButtonFireNotMoney.g, colorButtonFireNotMoney.b);
                obj.moneyBuyFireText.GetComponent<UILabel>().color = new Color(colorButtonFireNotMoney.r, colorButtonFireNotMoney.g, colorButtonFireNotMoney.b);
            }
            else
            {
                obj.buttonBuyFire.GetComponent<UITexture>().color = new Color(1,1,1);
                obj.moneyBuyFireText.GetComponent<UILabel>().color = new Color(1, 1, 1);
            }
        }
    }

    public void OffHandTest()
    {
        objHand.SetActive(false);
    }

    /// <summary>
    /// Shows the tutorial hand for the first free placement spot; the 1-based spot number selects
    /// the Animator's "TypeHand" state. When every spot is taken, the hand is hidden through
    /// OffHand instead.
    /// </summary>
    public void OnHandTest()
    {
        int indexPut_Index = PosPutFirecrackerIndex();
        if(indexPut_Index != -1)
        {
            isOffHand = false;
            Camera.main.gameObject.GetComponent<CameraController>().SetDefaultCamera();
            Debug.Log("Obj Hand");
            objHand.SetActive(true);
            objHand.transform.GetChild(0).gameObject.GetComponent<Animator>().SetInteger("TypeHand", indexPut_Index);
        }
        else
        {
            OffHand();
        }
    }

    /// <summary>
    /// Unlike OffHandTest, this also sets isOffHand.
    /// </summary>
    public void OffHand()
    {
        objHand.SetActive(false);
        isOffHand = true;
    }

    /// <summary>
    /// Returns i + 1 for the first tutorial spot with no firecracker collider within radius 1.4, or
    /// -1 if all are taken. If spot 0 is occupied and spot 1 is free, the result is 2.
    /// </summary>
    int PosPutFirecrackerIndex()
    {
        for(int i = 0; i < lis_PosTutorialPut.Count; i++)
        {
            print("LayerMask: " + LayerMask.NameToLayer("FireCreacker"));
            if (Physics2D.OverlapCircle(lis_PosTutorialPut[i].position,1.4f,layerFireCracker) == false)
            {
                print("Pos: " + lis_PosTutorialPut[i].position + " CheckPos1: " + Physics2D.OverlapCircle(lis_PosTutorialPut[i].position, 1f, layerFireCracker));
                return i + 1;
            }
        }
        return -1;
    }

    void CallSoundSingle(AudioClip ac) // hàm gọi hiệu ứng sound
    {
        SoundManager.instan.PlaySingle(ac);
    }

}
