/*
 * Runs one round of a throwing game over the target sets in objSpawnMass.objMass. Start reads the
 * mode and its best score from PlayerPrefs, resets the counters and shows the first set. Touches
 * become swipes on PlayerController while attempts remain. AttemptsMinus spends an attempt, and
 * NewGorodok counts a destroyed piece; at five pieces, UpdateGorodok moves to the next set and may
 * add a strike bonus. Update schedules GameOver once attempts run out or every set is cleared.
 * GameOver then adds 100 per unused attempt before RecordSaver stores a higher best.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour {

	/// <summary>
	/// Set in Awake, so the last GameController to wake is the one reached through Instance,
	/// including by OnTouchV.
	/// </summary>
	public static GameController Instance;

	public GameObject shotDisable;
	public int countDestroyObj = 0;
	public Image BackgroundFade;
	public GameObject firstTimePlay;
	int firstRun;
	int easyMode;
	int recordCurrent;

	int newRecord;

	public SpawnObjMass objSpawnMass;

	public GameObject allStuff;
	public GameObject Explosion;
	public GameObject Strike;
		
	public Text StrikeTitle;
	public Text StrikeValue;
	public Text bonus;

	public Button mainMenu;
	public Button restart;
	
	public GameObject unPauseC;
	public Text scoreText;
	public Text scoreTitleText;
	public Text recordTtitle;
	public Text record;
	public Text attemptsTitleText;
	
	public Text gameOverScoreText;
	public Text gameOverScoreTitle;
	public Text gameOverAttempts;
	public Text gameOverAttemptsTitle;
	
	public Text attemptsText;
	public Text figureCountValue;
	

	public int score = 0;
	public int attemptsCount = 0;
	public int attemptsAdd = 0;
	int strikeDetect=0;
	int strikeSeries = 0;
	string strikeName = null;

	int lastScore;
	
	int gorodokChanger = 0;
	int gorodokShow = 0;

	bool gameOverDelay = false;

	void Awake(){
		Instance = this;
		}

	// Use this for initialization
	void Start () {

			// Missing keys read as 0, so a fresh install plays hard mode with a best score of 0
			// and shows the swipe example on that first run only.
			easyMode = PlayerPrefs.GetInt("EasyModeEnabled",0);
			firstRun = PlayerPrefs.GetInt ("savedFirstRun", 0);

		if (easyMode == 1) {
						recordCurrent = PlayerPrefs.GetInt ("recordEasy");
				} else {
						recordCurrent = PlayerPrefs.GetInt ("recordHard");
				}
		if (firstRun == 0) {
			firstRun = 1;
			PlayerPrefs.SetInt ("savedFirstRun", firstRun);
			PlayerPrefs.Save ();
			StartSwipeExample (true);
		} else {
			StartSwipeExample (false);
		}

				gameOverDelay = false;
				gameOverScoreText.text = string.Empty;
				gameOverScoreTitle.text = string.Empty;
				record.text = string.Empty + recordCurrent;
				recordTtitle.text = string.Empty;
				gameOverAttempts.text = string.Empty;
				StrikeTitle.text = string.Empty;
				StrikeValue.text = string.Empty;
				bonus.text = string.Empty;
					
					figureCountValue.text = string.Empty;
					gameOverAttemptsTitle.text = string.Empty;

					scoreTitleText.text = "SCORE";

					attemptsTitleText.text = "ATTEMPTS";

				score = 0;
				attemptsText.text = string.Empty;
				countDestroyObj = 0;
				gorodokChanger = 0;
				attemptsAdd = 0;
				strikeDetect = 0;
				strikeSeries = 0;
				// One-based number of the current set, shown as "n/total".
				gorodokShow = 1;
				
				UpdateScore ();
				SpawnGameObj ();
				UpdateAttemptsCount ();
				StartCoroutine (UpdateGorodok ());
		}
	
	public void StartSwipeExample(bool sval)
		{
			firstTimePlay.gameObject.SetActive(sval);
		}

	void Update(){

			// && binds tighter than ||, so the round ends when attempts reach zero or every set is
			// cleared, in both cases only while shotDisable is inactive; gameOverDelay lets the
			// one-second unscaled delayed GameOver be scheduled once per round.
			if (attemptsCount == 0 && !shotDisable.activeInHierarchy || gorodokChanger == objSpawnMass.objMass.Length && !shotDisable.activeInHierarchy) {
				if(!gameOverDelay)
				{
					DOVirtual.DelayedCall(1, () => GameOver(), true);
					gameOverDelay = true;
				}
				}
					// Reset to 1 every frame while the current set has no hits; AttemptsMinus
					// raises it on each throw.
					if(countDestroyObj == 0)
					{
					strikeDetect = 1;

					}

				// After the set has a hit, one more AttemptsMinus lifts strikeDetect above 1, so
				// the strike series drops to zero until a set is cleared again.
				if(countDestroyObj < 5 && strikeDetect!=1)
					{strikeSeries = 0;}

		}
	
	/// <summary>
	/// Leaves only the set at gorodokChanger active, or none once gorodokChanger passes the last
	/// index, and clears the per-set hit count and strike flag.
	/// </summary>
	void SpawnGameObj(){
	
				for (int i=0; i < objSpawnMass.objMass.Length; i++) {
						objSpawnMass.objMass [i].SetActive (false);
						if (objSpawnMass.objMass.Length > gorodokChanger) {
								objSpawnMass.objMass [gorodokChanger].SetActive (true);
						}
				}
				strikeDetect = 0;
				countDestroyObj = 0; 
		}
	
	void OnEnable(){
		MyTouch.OnTouch += OnTouchV;
		}
	
	void OnDisable(){
		MyTouch.OnTouch -= OnTouchV;
		}
	
	public void OnTouchV(Vector2 pos){

			// Swipes are ignored once no attempts remain.
			if(Instance.attemptsCount>0)
				{
					PlayerController.playerC.MySwipeDown (pos);
				}
		}
	
	public void NewGorodok()
		{
			// Each call counts one piece; the coroutine does more than refresh the label only when
			// the count reaches five.
			countDestroyObj ++;
			StartCoroutine (UpdateGorodok ());
		}
	
	/// <summary>
	/// Called from Start with a count of 0, it only refreshes the label. At five hits it advances
	/// gorodokChanger. If another set exists and strikeDetect is still 1, it adds strikeSeries*100,
	/// so three strikes in a row give +100, +200 and +300. Clearing the final set gives no strike
	/// bonus and leaves the label at total/total. Half a second later the next set spawns, which
	/// also resets the counters.
	/// </summary>
	IEnumerator UpdateGorodok()
	{
		if (countDestroyObj == 5) {
			gorodokChanger++;
			if(objSpawnMass.objMass.Length > gorodokChanger)
				{
					if(countDestroyObj == 5 && strikeDetect == 1)
						{
						
						strikeSeries++;
						if(strikeSeries == 1)
							{strikeName = "STRIKE";}
						else if(strikeSeries == 2)
							{strikeName = "DOUBLE";}
						else if(strikeSeries >2)
							{strikeName = "MONSTER";}
						
						StrikeTitle.text = strikeName;
						StrikeValue.text = "+" + (strikeSeries*100);
						score = score + (strikeSeries*100);
						Strike.SetActive(true);
						UpdateScore();
						}
					
					gorodokShow ++;
				}
		
			yield return new WaitForSeconds(0.5f);
			shotDisable.SetActive (false);
			SpawnGameObj ();
			StartCoroutine( TextAnimation(figureCountValue,1.3f,1f));
			yield return new WaitForSeconds(0.2f);
			Strike.SetActive(false);
		
				
		}
		figureCountValue.text = string.Empty + gorodokShow + "/" + objSpawnMass.objMass.Length;
	}
	
	public void AddScore(int newScoreValue,Vector2 blockPosition){
		score += newScoreValue;			
		StartCoroutine (TextAnimation (scoreText, 1.3f, 1f));
			UpdateScore ();		
			// The explosion spawns at the block position and is destroyed after half a second of
			// unscaled time.
			GameObject ExpPref = Instantiate (Explosion, blockPosition, Quaternion.identity);
		AudioController.PlaySound ("poof");
		DOVirtual.DelayedCall(0.5f, () =>Destroy (ExpPref), true);
	}
	
	void UpdateScore(){
		scoreText.text = string.Empty + score;

	}

	public void AttemptsMinus(){
		// attemptsAdd counts the attempts used and is shown at game over.
		attemptsCount = attemptsCount -1;
		attemptsAdd ++;
		strikeDetect++;
		StartCoroutine( TextAnimation(attemptsText,1.3f,1f));
			UpdateAttemptsCount();
	}
	
	void UpdateAttemptsCount(){
		attemptsText.text = string.Empty + attemptsCount;
	}

	
	IEnumerator TextAnimation(Text textReference, float maxScale, float currentScale)
	{	
		
		// Scales the text up to maxScale, then 0.1 s into that 0.2 s tween starts scaling it back
		// to currentScale.
		textReference.rectTransform.DOScale(new Vector3(maxScale,maxScale,0),0.2f);
		yield return new WaitForSeconds(0.1f);
		textReference.rectTransform.DOScale(new Vector3(currentScale,currentScale,0),0.2f);
	}
	
	/// <summary>
	/// Always fades the screen and hides the play area. If the end condition still holds, it hides
	/// the resume control, places the restart and main menu buttons, applies the attempts bonus and
	/// saves the record. Otherwise the resume control stays visible, and UnPause reverses the
	/// screen.
	/// </summary>
	public void GameOver(){
		BackgroundFade.gameObject.SetActive (true);
		
		unPauseC.gameObject.SetActive (true);
		allStuff.gameObject.SetActive (false);
		gameOverScoreText.text = scoreText.text;
		gameOverScoreTitle.text = scoreTitleText.text;
		gameOverAttempts.text = string.Empty + attemptsAdd;
		recordTtitle.text = "BEST SCORE";
		gameOverAttemptsTitle.text = attemptsTitleText.text;
				PlayerController.playerC.StopPlayerMove();
			if(attemptsCount == 0 && !shotDisable.activeInHierarchy || gorodokChanger == objSpawnMass.objMass.Length && !shotDisable.activeInHierarchy)
					{
									unPauseC.gameObject.SetActive (false);
									TranslateRectTransform (restart, 70f, 60f);
									TranslateRectTransform (mainMenu, -70f, 60f);
									AttemptsOnScore (attemptsCount);
										
										if (attemptsCount > 0) {
												bonus.text = "+" + attemptsCount * 100 + " ATTEMPTS BONUS";
										}
											
										RecordSaver ();
								}



	}

	
	public void TranslateRectTransform(Button button, float posX, float posY){
		button.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2 (posX, posY);
	}

	
	public void UnPause(){
		BackgroundFade.gameObject.SetActive (false);
		allStuff.gameObject.SetActive (true);
		PlayerController.playerC.StartPlayerMove();
	}
	
	public void AttemptsOnScore(int attemptsValue){

		// Example: a score of 1200 with 3 attempts left gives 1200 + 300 = 1500.
		lastScore = score + attemptsValue * 100;
		gameOverScoreText.text = string.Empty + lastScore;
	}
	
	public void RecordSaver()
	{
		// Compares lastScore, so AttemptsOnScore must run first.
		newRecord = lastScore;

		// Only a strictly higher score is stored, under the key for the current mode.
		if (newRecord > recordCurrent) {							
								record.text = string.Empty + newRecord;
								recordCurrent = newRecord;										
										if(easyMode == 1)
											PlayerPrefs.SetInt ("recordEasy", recordCurrent);
										else
											PlayerPrefs.SetInt ("recordHard", recordCurrent);
		
										PlayerPrefs.Save ();
				}
	}

     

}
