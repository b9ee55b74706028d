/*
 * Runs a map's waves from data. Start pre-instantiates a pool for each enemy sort, sized to all
 * waves. Each turn, UpdateParameterNumberEnemyInTurn fills a queue of CallEnemy groups, and
 * CallEnemyEachTurn drains it, activating pooled enemies and sending each one down a path from
 * RoundController. A wave starts from CallWave, from the one-shot countdown in CallWave(int), or,
 * when isTurnAutomatic is set, from the CountTime countdown that Update starts once the field is
 * empty; after the last turn an empty field calls YouWin. isCheck is true while a wave or
 * countdown is pending and gates these starts; turnIndex is 1-based.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// One spawn group of a wave: sortEnemy is a 1-based index into gameObjectMove, and
/// timeCallOneEnemy sets the spacing between its enemies.
/// </summary>
public class CallEnemy
{
	public int sortEnemy;
	public int numberEnemy;
	public float timeCallOneEnemy = EnemyMoveController.timeCallOneEnmeyDefault;
}
public class EnemyMoveController : MonoBehaviour {

	public static EnemyMoveController instan;
	public static float timeCallOneEnmeyDefault = 1.2f;
	public bool isTestTimeScale;
	private AudioClip clipNewWave;
	[SerializeField] public GameObject landPutFireCracker;
	[SerializeField]private bool isTurnAutomatic;
	private int numberTurnInMap;
	[SerializeField] private Transform enemyObjects;
	[SerializeField] private GameObject pointMoveTutorial;
	[SerializeField] private GameObject[] obj_Sea;
	[SerializeField] private GameObject[] gameObjectMove;
	[SerializeField] private CrateDataMap dataMap;
	private int enemyTotal, numberEnemyInWave;
	private int[] numberEnemyEachSort = new int[16];
	private float timeEnemyWave;
	private int roadLand;
	private bool isRoadSea1;
	private float timeOneEnemyDelay = 0.2f;
	private float speedTestMobie = 1.268f;

	private Queue<CallEnemy> queueCallEnemy = new Queue<CallEnemy>();

	/// <summary>
	/// Pool of inactive enemies, one row per sort, filled at start; countEnemy holds the next
	/// unused slot of each row and only grows, so spawned instances are not handed out again.
	/// </summary>
	private GameObject[,] objEnemy   = new GameObject[20,10*50];
	private int[] countEnemy = new int[100];
	private int turnIndex = 1;
	private int roadSea = -100;

	private void Start(){
		if (instan == null)
			instan = this;
		
		clipNewWave = GameController.instan.clipNewWave;
		numberTurnInMap = dataMap.parameterMap.Count;

		CreatEnemyWhenStartGame ();
		Invoke ("DisTextWave", 0.01f);
		enemyTotal = 0;

		// The stored value defaults to -1 when absent; -1 and 0 both leave the default speed.
		float dentaTimeStable = PlayerPrefs.GetFloat ("DentaTimeStable", -1f);
		if (dentaTimeStable != -1f && dentaTimeStable != 0f)
			SetSpeedEnemy (dentaTimeStable);
	}

	public void SetSpeedEnemy(float sTest)
	{
		isTestTimeScale = true;
		// E.g. 0.02 gives 1.36.
		speedTestMobie = sTest * 68f;
		if (speedTestMobie == 0f)
			speedTestMobie = 1.268f;
	}


	private void DisTextWave() {
		GameController.instan.SetNumberWaveMax (numberTurnInMap);
		GameController.instan.DisplayText();
	}



	private void UpdateParameterNumberEnemyInTurn(int tIndex)
	{
		// The queue is rebuilt from parameterMap[tIndex - 1], and its total feeds the enemy
		// counter, e.g. groups of 5 and 3 show 8.
		queueCallEnemy.Clear ();
		LisParaInWave numberEnemyParameter = new LisParaInWave();
		numberEnemyParameter = dataMap.parameterMap[tIndex - 1];
		int numberEnemyResult = 0;
		for(int i=0; i < numberEnemyParameter.lisEnemySortInWave.Count; i++)
		{
			CallEnemy callEnemy = new CallEnemy ();
			callEnemy.sortEnemy =  numberEnemyParameter.lisEnemySortInWave[i].enemySort;
			callEnemy.numberEnemy = numberEnemyParameter.lisEnemySortInWave[i].numberEnemy;
			callEnemy.timeCallOneEnemy = numberEnemyParameter.lisEnemySortInWave [i].timeAppearEnemy;
			numberEnemyResult += callEnemy.numberEnemy;
			queueCallEnemy.Enqueue (callEnemy);

		}
		numberEnemyInWave = numberEnemyResult;
		DisplayNumberEnemyInWave ();
	}

	private void DisplayNumberEnemyInWave(){
		GameController.instan.DisplayNumberEnemyInWave (numberEnemyInWave,isRoadSea1);

	}

	public void AddNumberAndDisplayEnemy(int a)
	{
		numberEnemyInWave += a;
		DisplayNumberEnemyInWave ();
	}

	/// <summary>
	/// Pool size per sort is the total of every matching entry in each wave. The enemies wait
	/// off-screen at (100,100).
	/// </summary>
	private void CreatEnemyWhenStartGame(){
		int countEnemyEachMonster = 100;
		for (int i=0; i < gameObjectMove.Length; i++) {
			countEnemyEachMonster = 0;
			foreach(LisParaInWave a in dataMap.parameterMap){
				for (int j=0; j < a.lisEnemySortInWave.Count ; j++)
				{
					// Sort values are 1-based, so sort i+1 fills the row of gameObjectMove[i]; the
					// starting value of 100 is always overwritten.
					if(a.lisEnemySortInWave[j].enemySort == i+1)
					{
						countEnemyEachMonster += a.lisEnemySortInWave[j].numberEnemy;
					}

				}
			}
			for (int j = 0; j < countEnemyEachMonster; j++) {
				objEnemy[i, j] = Instantiate(gameObjectMove[i], new Vector3(100, 100, 0), Quaternion.identity);
			}
		}
	}

	private IEnumerator CallEnemyEachTurn()
	{

			int numberRoadDraw = RoundController.instan.roadParent_Lis.Count;

			int roadIndex = Random.Range(0, numberRoadDraw);

		
			// After a wave-button press with several roads, a road equal to the last one used is
			// redrawn: from 1..n-1 if it was 0, otherwise from the roads below it.
			if (ButtonGame.isClickWave)
				if (numberRoadDraw > 1 && roadLand == roadIndex)
					if (roadLand == 0) {
						
						roadIndex = Random.Range (1, numberRoadDraw);
					} else
						roadIndex = Random.Range(0, roadLand);
			ButtonGame.isClickWave = false;
			
			
		
			
			// Each drawn road owns numberRoadRandom + 1 consecutive paths: with numberRoadRandom
			// 2, road 1 uses paths 3, 4 and 5.
			int numberRoadRandom = RoundController.instan.numberRoadRandom + 1;


			int checkRoadSeaIndex = numberRoadRandom * roadIndex + 1;
			int randomRoad;
			timeEnemyWave = 0.0f;
			PlaySoundSingle(clipNewWave);


			// Dequeues at once, so the queue must be filled before this coroutine starts.
			CallEnemy callEnmey = queueCallEnemy.Dequeue ();
			int sortEnemyIndex =callEnmey.sortEnemy-1;
			
			timeOneEnemyDelay = callEnmey.timeCallOneEnemy;
			isRoadSea1 = false;
			int numberSea = 0;

		
			do {

				for (int i = 0; i < callEnmey.numberEnemy; i++) {
				// random.  Neu turn index > nuber turn map *3 / 4 => danh ngau nhien => if 

					if (turnIndex > (numberTurnInMap*3)/ 4f)
						roadIndex = Random.Range(0, numberRoadDraw);

						// Past three quarters of the turns the road is redrawn for each enemy
						// above; a path is then picked within that road.
						randomRoad = Random.Range(numberRoadRandom *roadIndex , numberRoadRandom * (roadIndex +1));
					

					checkRoadSeaIndex = numberRoadRandom *roadIndex + 1;

					GameObject objEnemyCreat;
					
					// Takes the next pooled instance of this sort.
					objEnemyCreat = objEnemy[sortEnemyIndex,countEnemy[sortEnemyIndex]];

					countEnemy[sortEnemyIndex] ++;

					// Delays add up per enemy and reach Move as a start offset: with delay 1.2 the
					// enemies get 0.952, 1.904, 2.856 and so on.
					timeEnemyWave += timeOneEnemyDelay - 0.248f;

					roadLand = roadIndex;

					objEnemyCreat.SetActive (true);

					objEnemyCreat.transform.SetParent(enemyObjects);
					// enemyIndex is the first character of the instance name, read before the
					// rename below gives it the unique "enemy" + count.
					objEnemyCreat.GetComponent<Enemy> ().enemyIndex = string.Empty + objEnemyCreat.name[0];
					objEnemyCreat.name = "enemy" + enemyTotal;

					enemyTotal++;
					

					StartCoroutine(Movement(objEnemyCreat, randomRoad));
					yield return new WaitForSeconds(0.001f);
				}


				if (queueCallEnemy.Count != 0) {
					callEnmey = queueCallEnemy.Dequeue ();

				} else {
					callEnmey = null;
				}
				

				
				
				if (callEnmey != null) {
					sortEnemyIndex = callEnmey.sortEnemy -1;
					timeOneEnemyDelay = callEnmey.timeCallOneEnemy;
				}

				// Stops once the queue is empty or a sort has no pool row.
				if (sortEnemyIndex >= gameObjectMove.Length)
				{
					break;
				}

			} while(callEnmey != null);
		

		// With timeNextWave 8 this waits 20 s after the last spawn before CanNewTurn.
		yield return new WaitForSeconds(timeNextWave *2 + 4);
		CanNewTurn ();
	}


	private IEnumerator Movement(GameObject gameObjectMoveMent, int road)
	{
			Enemy enemyScript = gameObjectMoveMent.GetComponent<Enemy>();
					
			enemyScript.pos_Lis = RoundController.instan.GetPointOnRoad (road);
			enemyScript.rotateZ_lis = RoundController.instan.GetRotateZ (road);	
			enemyScript.alarmIndex = RoundController.instan.GetAlarmIndex (road);
			// Movement runs inside StartCoroutine up to its yield, so Move sees timeEnemyWave as
			// it stands for this enemy.
			enemyScript.Move (timeEnemyWave, speedTestMobie);
			yield return null;
		
	}

	private bool isCheck = true;



	private void CanNewTurn()
	{
		// Clearing isCheck lets CallWave and the automatic check in Update start the next turn.
		isCheck = false;
		if (turnIndex <= numberTurnInMap)
		{
			ButtonGame.instan.TextureButtonWaveOnOff ("On");
		}
	}

	public void CallWave()
	{
		// A manual call cancels a running automatic countdown.
		if (countTime != null)
		StopCoroutine (countTime);
		
		if (isCheck == false || enemyObjects.childCount == 0)
		{
			if (turnIndex <= numberTurnInMap)
			{
				GameController.instan.OnOffAlarm ("Off");
				CallNewTurnEnemy();
			}
		}
		
		pointMoveTutorial.SetActive (false);
		
	}

	public void CallWave(int t)
	{
		// Starts only while countTimeStartWave is 11, its initial value; after a countdown it is
		// left at timeNextWave.
		if (countTimeStartWave == 11) {
			countTimeStartWave = timeNextWave;
			InvokeRepeating ("CountTimeStartWave", 0, 1.0f);
		}
	}
	private int countTimeStartWave = 11;
	private int timeNextWave = 8;

	private void CountTimeStartWave(){
		// Shows 8 down to 1 at one-second ticks, then stops itself and starts the wave.
		if (countTimeStartWave > 0) {
			
				isNewTurn = false;
				GameController.instan.DisplayTimeNextWave ("Next Wave " + countTimeStartWave);
			countTimeStartWave--;

		} else {
			CancelInvoke ("CountTimeStartWave");
			countTimeStartWave = timeNextWave;
			GameController.instan.DisplayTimeNextWave (string.Empty);
			CallWave ();
		}
	}
	void Update () 
	{
		if (GameController.isEndGame)
			return;

		// Only automatic maps check here, and only after a wave has finished.
		if (isTurnAutomatic == false || isCheck == true) 
			return;


		
		if (enemyObjects.childCount == 0) 
		{
			if (turnIndex <= numberTurnInMap)
			{
				
				countTime = StartCoroutine(CountTime () );
			}
			else
			{
				GameController.instan.YouWin();
			}
			// Set so the countdown or the win fires only once.
			isCheck = true;
			
		}
	}
	private Coroutine countTime;
	public bool isNewTurn;
	private IEnumerator CountTime(){
		// timeCount starts one higher and is decremented first, so it shows 8 down to 0; from 3
		// down, the alarm is on and the text blinks, shown 0.7 s and hidden 0.3 s.
		int timeCount = timeNextWave + 1;
		while (timeCount > 0) {
			timeCount--;
			
			isNewTurn = false;
			GameController.instan.DisplayTimeNextWave ("Next Wave " + timeCount);
			if (timeCount <= 3) {
				GameController.instan.OnOffAlarm ("On");
				yield return  new WaitForSeconds(0.7f);
				GameController.instan.DisplayTimeNextWave (string.Empty);
				yield return new WaitForSeconds(0.3f);
			} else {
				yield return  new WaitForSeconds(1.0f);
			}

			yield return new WaitForSeconds(0.001f);
		}
		
		ButtonGame.instan.TextureButtonWaveOnOff ("Off");
		GameController.instan.OnOffAlarm ("Off");
		CallNewTurnEnemy ();
	}




	private void CallNewTurnEnemy()
	{

		// Order matters: the queue is filled before CallEnemyEachTurn dequeues from it, and
		// turnIndex advances only after this turn's data is read.
		if (isCheck == false || enemyObjects.childCount == 0) {
			if (turnIndex <= numberTurnInMap) {
				
				isNewTurn = true;
				isCheck = true;

				GameController.instan.DisplayTimeNextWave (string.Empty);
				GameController.instan.SetWave (turnIndex);
				UpdateParameterNumberEnemyInTurn (turnIndex);
				StartCoroutine (CallEnemyEachTurn ());
				turnIndex++;
			}
		}
	}

	private void PlaySoundSingle(AudioClip clip)
	{
			SoundManager.instan.PlaySingle (clip);
	}
}
