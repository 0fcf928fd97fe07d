/*
 * Runs one timed level of a tile-matching board. LoadLevel sizes an 8-row board by level.
 * RanFunction fills the inner cells of _mangConPikachus with tile kinds and spawns one grid child
 * per cell. Update counts the timer down toward GameOver. When two tiles are picked, RunCheck asks
 * TestGeneral whether a straight, one-turn or two-turn path through empty cells joins them, and
 * draws the path on success. OnGUI then finishes the removal in a level-chosen KieuAn style, adds
 * score and calls KiemTra, which reshuffles until a move exists or calls Win. Cell (i, j) is
 * looked up as grid child i * _socot + j throughout, so the array and the child list must stay in
 * step.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class PlayMainScripts : MonoBehaviour
{
	/// <summary>
	/// Passed to Advertisement.Initialize in Awake as its test-mode argument.
	/// </summary>
	public bool isTest;
	public GameObject GridConPikachu;
	public GameObject ConPikachu;
	private UIGrid _uiGridConPikachu;
	/// <summary>
	/// Set in Start. HandleShowResult is static and reaches the scene instance only through this
	/// handle.
	/// </summary>
	public static PlayMainScripts PlayScripts;
	public GameObject PanelLine;
	public GameObject Line;
	public GameObject timeLine;
	public GameObject win;
	public GameObject lose;
	public GameObject pause;
	AudioSource audioSource;
	public AudioClip winEf;
	public AudioClip loseEf;
	public AudioClip randomEf;
	public AudioClip clickEf;
	public AudioClip bad;
	/// <summary>
	/// Kept across Next calls within the scene. LoadLevel only redisplays it and does not reset it.
	/// </summary>
	public int Score = 0;
	public int highScore = 0;
	public Text txtScore;
	public Text txtLv;
	public Text txtWinLv;
	public Text txtWinScore;
	public Text txtHighScore;
	public Text txtBonus;
	public Text txtHint;
	public Text txtRandom;
	/// <summary>
	/// Seconds left in the level. LoadLevel sets it from the board size, Update lowers it, and Win
	/// turns the remainder into bonus points.
	/// </summary>
	public float timer;
	/// <summary>
	/// Starting local position of the time bar, taken in Start and restored by TimeLineMove before
	/// each countdown tween.
	/// </summary>
	private Vector3 po;
	/// <summary>
	/// Counts pause clicks so that, after the first three, every third pause skips the
	/// interstitial.
	/// </summary>
	private int countShowPauseDialog = 0;
	private void Awake()
	{
		// Ads are only initialised on platforms the ads library reports as supported.
		if (Advertisement.isSupported)
		{
			Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", isTest);
		}
	}
	public void ShowUnityVideoAds()
	{
		// If no ad is ready, nothing is shown and HandleShowResult never runs, so the level does
		// not advance.
		var options = new ShowOptions();
		options.resultCallback = HandleShowResult;

		if (Advertisement.IsReady())
		{
			Advertisement.Show(options: options);
		}
	}
	public static void HandleShowResult(ShowResult result)
	{
		// Only a fully watched ad continues. Win has already raised numLv, so from the win screen
		// Next loads the following level. From the lose screen numLv is unchanged, so the same
		// level is loaded again.
		switch (result)
		{
			case ShowResult.Skipped:
				break;
			case ShowResult.Failed:
				break;
			case ShowResult.Finished:
				PlayScripts.Next();
				break;
		}
	}
	// Use this for initialization
	void Start()
	{
		// HandleShowResult depends on this assignment, so ad callbacks need Start to have run
		// first.
		PlayScripts = this;
		_uiGridConPikachu = GridConPikachu.GetComponent<UIGrid>();
		po = timeLine.transform.localPosition;
		LoadLevel(GameManager.instance.numLv);
		txtLv.text = "Level " + GameManager.instance.numLv;
		SettingSound();
		// Win, GameOver and pause leave timeScale at 0, so it is reset here.
		Time.timeScale = 1;
		// The countdown bar runs for the timer value LoadLevel has just computed.
		TimeLineMove(timer);
		highScore = PlayerPrefs.GetInt("HighScore");
		txtHint.text = GameManager.instance.numHint.ToString();
		txtRandom.text = GameManager.instance.numRandom.ToString();
	}
	void TimeLineMove(float time)
	{
		// Killing the running tween stops two tweens from driving the bar when Next restarts it.
		// The bar then moves from po to x = 0 over the given seconds on scaled time, so it freezes
		// together with the countdown while timeScale is 0.
		timeLine.transform.DOKill();
		timeLine.transform.localPosition = po;
		timeLine.transform.DOLocalMoveX(0, time);
	}
	void SettingSound()
	{
		audioSource = GetComponent<AudioSource>();
		// With no AudioSource, audioSource stays null and no mute setting is applied.
		if (audioSource == null)
		{
			return;
		}
		audioSource.mute = GameControl.isMute;
	}
	public void OnClickPause()
	{
		audioSource.PlayOneShot(clickEf);
		// A zero timeScale freezes Update's countdown and the bar tween. SetUpdate(true) lets the
		// popup still scale in on unscaled time.
		Time.timeScale = 0;
		pause.transform.DOScale(1, 0.2f).SetUpdate(true);
		// Trace: the count goes 0, 1, 2 with an ad each time. At 3 it resets to 0, shows no ad,
		// and the increment leaves 1. From then on, each fourth click in the cycle (count 3) is
		// silent.
		if (countShowPauseDialog != 3)
		{
			AdManager.Instance.ShowAds(AdManager.TypeAd.AdmobInterstitialAd);
		}
		else
		{
			countShowPauseDialog = 0;
		}
		countShowPauseDialog++;
	}
	public void OnClickVideo()
	{
		audioSource.PlayOneShot(clickEf);
		ShowUnityVideoAds();
	}
	public void OnClickHome()
	{
		audioSource.PlayOneShot(clickEf);
		// timeScale is global and survives a scene load, so it is reset before leaving for the
		// menu.
		Time.timeScale = 1;
		Application.LoadLevel("Menu");
	}
	public void Resume()
	{
		audioSource.PlayOneShot(clickEf);
		// timeScale is restored before these scaled-time tweens start so they can run. All three
		// popups are closed, whichever one is open.
		Time.timeScale = 1;
		lose.transform.DOScale(0, 0.2f);
		win.transform.DOScale(0, 0.2f);
		pause.transform.DOScale(0, 0.2f);
	}
	public void GameOver()
	{
		audioSource.PlayOneShot(loseEf);
		Time.timeScale = 0;
		// SetUpdate(true) is needed because timeScale was just set to 0.
		lose.transform.DOScale(1, 0.2f).SetUpdate(true);
		AdManager.Instance.ShowAds(AdManager.TypeAd.AdmobInterstitialAd);
	}
	public void BtGoiYOnClick()
	{
		audioSource.PlayOneShot(bad);
		// The click sound plays even when no hints are left. Only a positive count is spent and
		// triggers GoiY's highlight.
		if (GameManager.instance.numHint > 0)
		{
			GameManager.instance.numHint--;
			txtHint.text = GameManager.instance.numHint.ToString();
			txtScore.text = Score.ToString();
			GoiY();
		}
	}
	public void Next()
	{
		// Clearing isLose re-arms the one-shot GameOver check in Update. LoadLevel sets a fresh
		// timer before TimeLineMove reads it.
		isLose = false;
		LoadLevel(GameManager.instance.numLv);
		Resume();
		TimeLineMove(timer);
		audioSource.PlayOneShot(clickEf);
		txtLv.text = "Level " + GameManager.instance.numLv;
		// Lays the freshly spawned children out in rows of maxPerLine, which RanFunction set to
		// _socot.
		GridConPikachu.GetComponent<UIGrid>().Reposition();
	}
	public void NewGame()
	{
		audioSource.PlayOneShot(clickEf);
		// Restarts progress at level 1 by reloading the play scene. Score starts again from its
		// field default there.
		GameManager.instance.numLv = 1;
		Application.LoadLevel("Man1");
	}
	public void BtReRandomOnClick()
	{
		audioSource.PlayOneShot(randomEf);
		if (GameManager.instance.numRandom > 0)
		{
			GameManager.instance.numRandom--;
			txtRandom.text = GameManager.instance.numRandom.ToString();
			ReRandom();
		}
	}
	private void LoadLevel(int id)
	{
		txtScore.text = Score.ToString();
		// Rows are always 8; the column count is random and grows with the level. Random.Range
		// excludes its upper bound, so levels 1–5 get 8 or 9 columns and levels above 40 get 14 to
		// 18.
		if (GameManager.instance.numLv <= 5)
		{
			_sohang = 8;
			_socot = UnityEngine.Random.Range(8, 10);

		}
		else if (GameManager.instance.numLv <= 10)
		{
			_sohang = 8;
			_socot = UnityEngine.Random.Range(9, 11);
		}
		else if (GameManager.instance.numLv <= 15)
		{
			_sohang = 8;
			_socot = UnityEngine.Random.Range(10, 12);
		}
		else if (GameManager.instance.numLv <= 20)
		{
			_sohang = 8;
			_socot = UnityEngine.Random.Range(11, 13);
		}
		else if (GameManager.instance.numLv <= 25)
		{
			_sohang = 8;
			_socot = UnityEngine.Random.Range(12, 14);
		}
		else if (GameManager.instance.numLv <= 30)
		{
			_sohang = 8;
			_socot = UnityEngine.Random.Range(13, 15);
		}
		else if (GameManager.instance.numLv <= 35)
		{
			_sohang = 8;
			_socot = UnityEngine.Random.Range(13, 16);
		}
		else if (GameManager.instance.numLv <= 40)
		{
			_sohang = 8;
			_socot = UnityEngine.Random.Range(14, 16);
		}
		else if (GameManager.instance.numLv > 40)
		{
			_sohang = 8;
			_socot = UnityEngine.Random.Range(14, 19);
		}
		
		// Time depends on cell count × 20. Example: 8×9 = 72 cells gives 1440, which is under
		// 1600, so 100 seconds. 8×10 = 80 cells gives exactly 1600, so 150 seconds.
		if ((_socot * _sohang) * 20 < 1000)
		{
			timer = 50;
		}
		else if ((_socot * _sohang) * 20 < 1600)
		{
			timer = 100;
		}
		else
		{
			timer = 150;
		}
		// Tiles left over from a previous level are destroyed before RanFunction adds a new set.
		List<Transform> childs = GridConPikachu.GetComponent<UIGrid>().GetChildList();
		foreach (Transform child in childs)
		{
			NGUITools.Destroy(child.gameObject);
		}
		RanFunction();
	}

	void ConPikachuOnClick(GameObject go)
	{
	}
	bool isLose = false;
	/// <summary>
	/// The countdown uses scaled delta time, so it stops while paused. The game is lost at 3
	/// seconds, not 0, and isLose makes GameOver fire only once per level.
	/// </summary>
	private void Update()
	{
		timer -= Time.deltaTime;
		if (timer < 3 && !isLose)
		{
			isLose = true;
			GameOver();
		}
	}
	/// <summary>
	/// Cleared while a board is built or a matched pair is being removed, and set again once the
	/// board is ready for the next pick.
	/// </summary>
	public bool ChoChon = false;
	public int _sohang = 0;
	public int _socot = 0;
	/// <summary>
	/// One entry per cell: a positive value is a tile kind (1 to 32), -2 is an empty cell, and -1
	/// marks a cell being refilled inside ReRandom. Path tests treat any value below 1 as passable.
	/// </summary>
	int[,] _mangConPikachus = new int[1, 1];
	#region rutgui
	/// <summary>
	/// The two currently picked tiles. Null means no pick, and both are cleared after every check.
	/// </summary>
	public GameObject Conpikachu1, Conpikachu2;
	List<GameObject> _listan = new List<GameObject>();
	List<Transform> _listTransformAn;
	/// <summary>
	/// Set by RunCheck on a successful match. It tells OnGUI that a removal is waiting for the
	/// tiles' DaAn flags.
	/// </summary>
	bool _an = false;
	/// <summary>
	/// OnGUI can run several times per frame. Clearing _an after the first pass makes a removal
	/// happen only once.
	/// </summary>
	private void OnGUI()
	{
		if (_an)
		{
			// RunCheck sets both DaAn flags to false, so the removal waits until both tiles report
			// true again.
			if (Conpikachu1.GetComponent<ConPikachuScripts>().DaAn == true && Conpikachu2.GetComponent<ConPikachuScripts>().DaAn == true)
			{
				//kieu an
				switch (GameManager.instance.numLv % 20)
				{
					// The style comes from numLv % 20. Example: level 23 gives 3, so KieuAn2 runs.
					// Levels 20 and 40 give 0, so KieuAn5 runs.
					case 1:
						//bien mat
						KieuAn1();
						break;
					case 2:
						//rut xuong
						KieuAn3();
						break;
					case 3:
						//up tren
						KieuAn2();
						break;
					case 4:
						//di chuyen sang phai
						KieuAn4();
						break;
					case 0:
						//di chuyen sang ben trai
						KieuAn5();
						break;
					case 5:
						KieuAn2();
						break;
					case 6:
						KieuAn3();
						break;
					case 7:
						KieuAn4();
						break;
					case 8:
						KieuAn5();
						break;
					case 9:
						KieuAn1();
						break;
					case 10:
						KieuAn3();
						break;
					case 11:
						KieuAn2();
						break;
					case 12:
						KieuAn4();
						break;
					case 13:
						KieuAn5();
						break;
					case 14:
						KieuAn1();
						break;
					case 15:
						KieuAn5();
						break;
					case 16:
						KieuAn4();
						break;
					case 17:
						KieuAn3();
						break;
					case 18:
						KieuAn2();
						break;
					case 19:
						KieuAn1();
						break;
					case 20:
						KieuAn4();
						break;
				}

				// Each removed pair is worth 20 points.
				Score += 20;
				txtScore.text = Score.ToString();

				//reset
				Conpikachu1 = null;
				Conpikachu2 = null;
				_an = false;
				// Runs only after the board array reflects the removal, so KiemTra sees the new
				// state.
				KiemTra();
			}
		}
	}
	/// <summary>
	/// Both tiles simply vanish; nothing else on the board moves.
	/// </summary>
	private void KieuAn1()
	{
		KieuAn1(Conpikachu1);
		KieuAn1(Conpikachu2);

	}
	/// <summary>
	/// Both shifts pull cells from higher row indices into lower ones. Doing the higher row first
	/// keeps the lower tile's cell intact until its own turn. The reverse order would move other
	/// content into the second tile's cell before it is removed.
	/// </summary>
	private void KieuAn2()
	{
		if (Conpikachu1.GetComponent<ConPikachuScripts>().ChiSoHang < Conpikachu2.GetComponent<ConPikachuScripts>().ChiSoHang)
		{
			KieuAn2(Conpikachu2);
			KieuAn2(Conpikachu1);
		}
		else
		{
			KieuAn2(Conpikachu1);
			KieuAn2(Conpikachu2);
		}

	}
	/// <summary>
	/// This shift pulls cells from lower row indices into higher ones, so the lower row goes first
	/// for the same reason as in KieuAn2.
	/// </summary>
	private void KieuAn3()
	{
		if (Conpikachu1.GetComponent<ConPikachuScripts>().ChiSoHang < Conpikachu2.GetComponent<ConPikachuScripts>().ChiSoHang)
		{
			KieuAn3(Conpikachu1);
			KieuAn3(Conpikachu2);
		}
		else
		{
			KieuAn3(Conpikachu2);
			KieuAn3(Conpikachu1);
		}
	}
	/// <summary>
	/// Pulls cells from higher column indices into lower ones, so the higher column is handled
	/// first.
	/// </summary>
	private void KieuAn4()
	{
		if (Conpikachu1.GetComponent<ConPikachuScripts>().ChiSoCot < Conpikachu2.GetComponent<ConPikachuScripts>().ChiSoCot)
		{
			KieuAn4(Conpikachu2);
			KieuAn4(Conpikachu1);
		}
		else
		{
			KieuAn4(Conpikachu1);
			KieuAn4(Conpikachu2);
		}
	}
	/// <summary>
	/// Pulls cells from lower column indices into higher ones, so the lower column is handled
	/// first.
	/// </summary>
	private void KieuAn5()
	{
		if (Conpikachu1.GetComponent<ConPikachuScripts>().ChiSoCot < Conpikachu2.GetComponent<ConPikachuScripts>().ChiSoCot)
		{
			KieuAn5(Conpikachu1);
			KieuAn5(Conpikachu2);
		}
		else
		{
			KieuAn5(Conpikachu2);
			KieuAn5(Conpikachu1);
		}
	}
	/// <summary>
	/// Any positive cell means tiles remain. An empty board goes straight to Win.
	/// </summary>
	void KiemTra()
	{
		foreach (int tempData in _mangConPikachus)
		{
			if (tempData > 0)
			{
				// Reshuffles the remaining tiles until KiemTraConCaiAn finds at least one
				// connectable pair.
				while (!KiemTraConCaiAn())
				{
					ReRandom();
				}
				ChoChon = true;
				return;
			}
		}
		Win();
	}
	#endregion
	public void Win()
	{
		audioSource.PlayOneShot(winEf);
		win.transform.DOScale(1, 0.2f).SetUpdate(true);
		Time.timeScale = 0;
		AdManager.Instance.ShowAds(AdManager.TypeAd.AdmobInterstitialAd);
		txtWinLv.text = "Level: " + GameManager.instance.numLv;
		// tinh diem
		int bonusPoint = ((int)timer) * 2;
		// Example: 37.8 seconds left truncates to 37, giving 74 bonus points.
		Score += bonusPoint;
		txtWinScore.text = " Total Score: " + Score.ToString();
		txtBonus.text = "Bonus " + bonusPoint.ToString();

		// The best score is kept in PlayerPrefs so it carries over to later sessions and to
		// Start's read.
		if (Score > highScore)
		{
			highScore = Score;
			PlayerPrefs.SetInt("HighScore", highScore);
		}
		txtHighScore.text = "High Score: " + PlayerPrefs.GetInt("HighScore");




		// The reward depends on the new level number. Winning level 3 makes it 4, which is even,
		// so a shuffle is granted. Winning level 4 makes it 5 and grants a hint.
		GameManager.instance.numLv++;
		if (GameManager.instance.numLv % 2 == 0)
		{
			GameManager.instance.numRandom++;
		}
		else
		{
			GameManager.instance.numHint++;
		}
		txtRandom.text = GameManager.instance.numRandom.ToString();
		txtHint.text = GameManager.instance.numHint.ToString();
		PlayerPrefs.SetInt("Hint", GameManager.instance.numHint);
		PlayerPrefs.SetInt("Random", GameManager.instance.numRandom);
		PlayerPrefs.SetInt("Level", GameManager.instance.numLv);
		// Writes hint, shuffle and level counts to disk so a restart resumes here.
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Removes every path line drawn by the Test methods.
	/// </summary>
	void XoaLine()
	{
		List<Transform> childs = PanelLine.GetComponent<UIGrid>().GetChildList();
		foreach (Transform child in childs)
		{
			NGUITools.Destroy(child.gameObject);
		}
	}
	/// <summary>
	/// Builds a new board. Border rows and columns stay empty, so paths can run around the edge.
	/// Tile kinds are dealt into the interior until it is full, then one grid child is spawned per
	/// cell.
	/// </summary>
	void RanFunction()
	{
		ChoChon = false;
		GridConPikachu.GetComponent<UIGrid>().maxPerLine = _socot;
		_mangConPikachus = new int[_sohang, _socot];
		for (int i = 0; i < _sohang; i++)
		{
			for (int j = 0; j < _socot; j++)
			{
				// Starts with every cell empty.
				_mangConPikachus[i, j] = -2;
			}
		}
		//random
		int soBoConPikachuToiThieu = 4;
		int tongSoConPikachu = 0;
		bool isReNum = false;
		do
		{
			// A second pass, if one runs, places 2 copies per kind instead of 4.
			if (isReNum)
				soBoConPikachuToiThieu = 2;
			isReNum = false;
			// Deals kinds 1 to 32 in order, 4 copies each, into random free cells.
			for (int tempData = 0; tempData < 32; tempData++)
			{
				int tempCompare = 0;
				while (tempCompare < soBoConPikachuToiThieu)
				{
					int randomiMap = UnityEngine.Random.Range(0, _sohang);
					int randomjMap = UnityEngine.Random.Range(0, _socot);
					// Only free interior cells are accepted; the rejection loop retries until a
					// suitable cell is drawn.
					if (_mangConPikachus[randomiMap, randomjMap] == -2 && randomiMap != 0 && randomjMap != 0 && randomiMap != _sohang - 1 && randomjMap != _socot - 1)
					{
						_mangConPikachus[randomiMap, randomjMap] = tempData + 1;
						tongSoConPikachu++;
						// The target is the interior count, (rows − 2) × (cols − 2). Example: 8×9
						// gives 72 − 18 − 12 = 42, so kinds 1 to 10 get 4 copies and kind 11 gets
						// 2. The interior is always 6 × (cols − 2), which is even, so every kind
						// ends with an even count.
						if (tongSoConPikachu == _socot * _sohang - _socot * 2 - (_sohang - 2) * 2)
						{
							for (int i = 0; i < _sohang; i++)
							{
								for (int j = 0; j < _socot; j++)
								{
									// The prefab is configured before each AddChild, so each clone
									// carries its own cell value, position and depth. Spawning in
									// row-major order is what makes child i * _socot + j
									// correspond to cell (i, j).
									ConPikachu.GetComponent<UI2DSprite>().depth = i * _sohang + j;
									ConPikachu.GetComponent<ConPikachuScripts>().KhoiTao(_mangConPikachus[i, j], i, j, i * _sohang + j);
									NGUITools.AddChild(GridConPikachu, ConPikachu);
								}
							}
							// Any pick from a previous board is dropped.
							Conpikachu1 = null;
							Conpikachu2 = null;
							ChoChon = true;
							return;
						}
						tempCompare++;
					}
				}
			}
			if (tongSoConPikachu < _socot * _sohang)
			{
				isReNum = true;
			}
		} while (isReNum);
	}

	/// <summary>
	/// Expects both picks to be set. On success, input is locked and the pair starts its removal
	/// animation. On failure, both tiles are unhighlighted and the picks are cleared.
	/// </summary>
	public void RunCheck()
	{
		_an = false;

		if (TestGeneral(Conpikachu1, Conpikachu2))
		{
			ChoChon = false;
			Conpikachu1.GetComponent<ConPikachuScripts>().An();
			Conpikachu2.GetComponent<ConPikachuScripts>().An();
			Conpikachu1.GetComponent<ConPikachuScripts>().DaAn = false;
			Conpikachu2.GetComponent<ConPikachuScripts>().DaAn = false;
			// The drawn path stays visible for 0.25 seconds of scaled time before XoaLine clears
			// it.
			Invoke("XoaLine", 0.25f);
			_an = true;
		}
		else
		{
			Conpikachu1.GetComponent<Animator>().SetInteger("Chon", 0);
			Conpikachu2.GetComponent<Animator>().SetInteger("Chon", 0);

			Conpikachu1 = null;
			Conpikachu2 = null;
		}
	}


	/// <summary>
	/// Tries path shapes from simplest to most complex: same row, same column, one turn, then two
	/// turns. The first match wins and its lines are drawn.
	/// </summary>
	bool TestGeneral(GameObject go1, GameObject go2)
	{
		_listan = new List<GameObject>();
		bool check = false;
		if (TestHorizontal(go1, go2, true))
		{
			check = true;
		}
		else if (TestVertical(go1, go2, true))
		{
			check = true;
		}
		else if (TestDiagonal(go1, go2, false))
		{
			// TestDiagonal is first run without drawing because a check with draw on would leave
			// lines from failed corner attempts. Once it is known to succeed, it runs again to
			// draw.
			TestDiagonal(go1, go2, true);
			check = true;
		}
		else if (TestThree(go1, go2, true))
		{
			check = true;
		}
		return check;
	}

	/// <summary>
	/// Succeeds when both tiles share a column and every cell strictly between them is
	/// non-positive. The end cells themselves are not checked, which lets callers use an empty cell
	/// as a path corner.
	/// </summary>
	bool TestVertical(GameObject go1, GameObject go2, bool b)
	{
		ConPikachuScripts image1 = go1.GetComponent<ConPikachuScripts>();
		ConPikachuScripts image2 = go2.GetComponent<ConPikachuScripts>();
		int count = 1;
		if (image1.ChiSoCot == image2.ChiSoCot)
		{
			int visX = image1.ChiSoCot;
			int visY_min;
			int visY_max;
			if (image1.ChiSoHang < image2.ChiSoHang)
			{
				visY_min = image1.ChiSoHang;
				visY_max = image2.ChiSoHang;
			}
			else
			{
				visY_max = image1.ChiSoHang;
				visY_min = image2.ChiSoHang;
			}
			// count ends as 1 plus the number of cells between. Adjacent tiles skip the loop and
			// pass with count 1.
			for (int j = visY_min + 1; j < visY_max; j++)
			{
				count++;
				if (_mangConPikachus[j, visX] > 0)
				{
					return false;
				}
			}
			if (b)
			{
				Vector3 v1 = go1.transform.position;
				Vector3 v2 = go2.transform.position;
				float y = v1.y;
				if (v1.y > v2.y)
				{
					y = v1.y + v2.y;
				}
				else
				{
					y = v2.y + v1.y;
				}
				y /= 2;
				// Example: rows 2 and 5 have two cells between, so count is 3 and the line is 3 ×
				// 105 + 4 = 319 tall, centred midway between the tiles.
				Line.GetComponent<UI2DSprite>().height = count * 105 + 4;
				Line.GetComponent<UI2DSprite>().width = 4;
				Line.GetComponent<LineScripts>().vitri = new Vector3(v1.x, y, 0);
				NGUITools.AddChild(PanelLine, Line);
				// Every line child is set to its stored vitri, so lines drawn earlier in the same
				// path keep their places.
				List<Transform> listChilds = PanelLine.GetComponent<UIGrid>().GetChildList();
				foreach (Transform child in listChilds)
				{
					child.position = child.gameObject.GetComponent<LineScripts>().vitri;
				}
			}
			return true;
		}
		return false;
	}
	/// <summary>
	/// Row counterpart of TestVertical. The same rule applies: only the cells strictly between the
	/// two tiles must be non-positive.
	/// </summary>
	bool TestHorizontal(GameObject go1, GameObject go2, bool b)
	{
		ConPikachuScripts image1 = go1.GetComponent<ConPikachuScripts>();
		ConPikachuScripts image2 = go2.GetComponent<ConPikachuScripts>();
		if (image1.ChiSoHang == image2.ChiSoHang)
		{
			int visY = image1.ChiSoHang;
			int visX_min;
			int visX_max;
			if (image1.ChiSoCot < image2.ChiSoCot)
			{
				visX_min = image1.ChiSoCot;
				visX_max = image2.ChiSoCot;
			}
			else
			{
				visX_max = image1.ChiSoCot;
				visX_min = image2.ChiSoCot;
			}
			int count = 1;
			for (int i = visX_min + 1; i < visX_max; i++)
			{
				count++;
				if (_mangConPikachus[visY, i] > 0)
				{
					return false;
				}
			}
			if (b)
			{
				Vector3 v1 = go1.transform.position;
				Vector3 v2 = go2.transform.position;
				float x = v1.y;
				if (v1.y > v2.y)
				{
					x = v1.x + v2.x;
				}
				else
				{
					x = v2.x + v1.x;
				}
				x /= 2;
				// Horizontal steps are sized at 90 per cell, against 105 for vertical ones.
				// Example: columns 1 and 4 give count 3 and width 274.
				Line.GetComponent<UI2DSprite>().width = count * 90 + 4;

				Line.GetComponent<UI2DSprite>().height = 4;
				Line.GetComponent<LineScripts>().vitri = new Vector3(x, v1.y, 0);
				NGUITools.AddChild(PanelLine, Line);
				List<Transform> listChilds = PanelLine.GetComponent<UIGrid>().GetChildList();
				foreach (Transform child in listChilds)
				{
					child.position = child.gameObject.GetComponent<LineScripts>().vitri;
				}
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// One-turn path between tiles in different rows and columns. It succeeds if either corner is
	/// empty and both legs are clear: the corner sharing the upper tile's row and the lower tile's
	/// column, or the one sharing the lower tile's row and the upper tile's column.
	/// </summary>
	bool TestDiagonal(GameObject go1, GameObject go2, bool draw)
	{
		List<Transform> box = GridConPikachu.GetComponent<UIGrid>().GetChildList();
		ConPikachuScripts image1 = go1.GetComponent<ConPikachuScripts>();
		ConPikachuScripts image2 = go2.GetComponent<ConPikachuScripts>();
		int hang1 = image1.ChiSoHang;
		int hang2 = image2.ChiSoHang;
		if (image1.ChiSoCot != image2.ChiSoCot && hang1 != hang2)
		{
			int hang, hang_n, cot, cot_n;
			GameObject im1, im2;
			// im1 is always the tile with the smaller row index.
			if (hang1 < hang2)
			{
				im1 = go1;
				im2 = go2;
			}
			else
			{
				im1 = go2;
				im2 = go1;
			}
			ConPikachuScripts im11 = im1.GetComponent<ConPikachuScripts>();
			ConPikachuScripts im22 = im2.GetComponent<ConPikachuScripts>();
			if (im11.ChiSoCot > im22.ChiSoCot)
			{
				hang = im11.ChiSoHang;
				cot_n = im22.ChiSoCot;
				hang_n = im22.ChiSoHang;
				cot = im11.ChiSoCot;
				List<Transform> conPikachus = GridConPikachu.GetComponent<UIGrid>().GetChildList();
				// Example: im1 at (2,5) and im2 at (4,3). The first corner tried is (2,3), the
				// second is (4,5). The corner must be empty (below 0) before the legs are tested.
				if (_mangConPikachus[hang, cot_n] < 0
						&& TestHorizontal(im1, conPikachus[hang * _socot + cot_n].gameObject, false)
						&& TestVertical(im2, conPikachus[hang * _socot + cot_n].gameObject, false))
				{
					// Lines are drawn only after both legs have passed without drawing.
					if (draw)
					{
						TestHorizontal(im1, conPikachus[hang * _socot + cot_n].gameObject, true);
						TestVertical(im2, conPikachus[hang * _socot + cot_n].gameObject, true);
					}
					return true;
				}
				else if (_mangConPikachus[hang_n, cot] < 0
					  && TestHorizontal(im2, conPikachus[hang_n * _socot + cot].gameObject, false)
					  && TestVertical(im1, conPikachus[hang_n * _socot + cot].gameObject, false))
				{
					if (draw)
					{
						TestHorizontal(im2, conPikachus[hang_n * _socot + cot].gameObject, true);
						TestVertical(im1, conPikachus[hang_n * _socot + cot].gameObject, true);
					}
					return true;
				}
			}
			else
			{
				// Same two corner checks as above, for the case where im1's column is not to the
				// right of im2's.
				hang = im11.ChiSoHang;
				cot_n = im22.ChiSoCot;
				hang_n = im22.ChiSoHang;
				cot = im11.ChiSoCot;
				if (_mangConPikachus[hang, cot_n] < 0
						&& TestHorizontal(im1, box[hang * _socot + cot_n].gameObject, false)
						&& TestVertical(im2, box[hang * _socot + cot_n].gameObject, false))
				{
					if (draw)
					{
						TestHorizontal(im1, box[hang * _socot + cot_n].gameObject, true);
						TestVertical(im2, box[hang * _socot + cot_n].gameObject, true);
					}
					return true;
				}
				else if (_mangConPikachus[hang_n, cot] < 0
					  && TestHorizontal(im2, box[hang_n * _socot + cot].gameObject, false)
					  && TestVertical(im1, box[hang_n * _socot + cot].gameObject, false))
				{
					if (draw)
					{
						TestHorizontal(im2, box[hang_n * _socot + cot].gameObject, true);
						TestVertical(im1, box[hang_n * _socot + cot].gameObject, true);
					}
					return true;
				}
			}
		}
		return false;
	}
	/// <summary>
	/// Two-turn path. It walks outward from image_1 along its row and column through empty cells
	/// only, stopping at the first occupied cell in each direction. It succeeds at the first empty
	/// cell from which TestDiagonal can reach image_2. Scans reach the empty border, so paths can
	/// wrap along the edge.
	/// </summary>
	bool TestThree(GameObject image_1, GameObject image_2, bool draw)
	{
		int i = image_1.GetComponent<ConPikachuScripts>().ChiSoHang;
		int j = image_1.GetComponent<ConPikachuScripts>().ChiSoCot;
		int i_2 = image_2.GetComponent<ConPikachuScripts>().ChiSoHang;
		int j_2 = image_2.GetComponent<ConPikachuScripts>().ChiSoCot;
		List<Transform> conPikachus = GridConPikachu.GetComponent<UIGrid>().GetChildList();
		// Right along image_1's row.
		for (int x = j + 1; x < _socot; x++)
		{
			if (_mangConPikachus[i, x] < 0)
			{
				if (TestHorizontal(image_1, conPikachus[i * _socot + x].gameObject, false)
						&& TestDiagonal(image_2, conPikachus[i * _socot + x].gameObject, false))
				{
					if (draw)
					{
						TestHorizontal(image_1, conPikachus[i * _socot + x].gameObject, true);
						TestDiagonal(image_2, conPikachus[i * _socot + x].gameObject, true);
					}
					else
					{
						TestHorizontal(image_1, conPikachus[i * _socot + x].gameObject, false);
						TestDiagonal(image_2, conPikachus[i * _socot + x].gameObject, false);
					}
					return true;
				}
			}
			else
			{
				break;
			}
		}
		// Left along image_1's row.
		for (int x = j - 1; x >= 0; x--)
		{
			if (_mangConPikachus[i, x] < 0)
			{
				if (TestHorizontal(image_1, conPikachus[i * _socot + x].gameObject, false)
						&& TestDiagonal(image_2, conPikachus[i * _socot + x].gameObject, false))
				{
					if (draw)
					{
						TestHorizontal(image_1, conPikachus[i * _socot + x].gameObject, true);
						TestDiagonal(image_2, conPikachus[i * _socot + x].gameObject, true);
					}
					else
					{
						TestHorizontal(image_1, conPikachus[i * _socot + x].gameObject, false);
						TestDiagonal(image_2, conPikachus[i * _socot + x].gameObject, false);
					}
					return true;
				}
			}
			else
			{
				break;
			}
		}
		// Along image_1's column toward higher row indices.
		for (int y = i + 1; y < _sohang; y++)
		{
			if (_mangConPikachus[y, j] < 0)
			{
				if (TestVertical(image_1, conPikachus[y * _socot + j].gameObject, false)
						&& TestDiagonal(image_2, conPikachus[y * _socot + j].gameObject, false))
				{
					if (draw)
					{
						TestVertical(image_1, conPikachus[y * _socot + j].gameObject, true);
						TestDiagonal(image_2, conPikachus[y * _socot + j].gameObject, true);
					}
					else
					{
						TestVertical(image_1, conPikachus[y * _socot + j].gameObject, false);
						TestDiagonal(image_2, conPikachus[y * _socot + j].gameObject, false);
					}
					return true;
				}
			}
			else
			{
				break;
			}
		}
		// Along image_1's column toward lower row indices.
		for (int y = i - 1; y >= 0; y--)
		{
			if (_mangConPikachus[y, j] < 0)
			{
				if (TestVertical(image_1, conPikachus[y * _socot + j].gameObject, false)
						&& TestDiagonal(image_2, conPikachus[y * _socot + j].gameObject, false))
				{
					if (draw)
					{
						TestVertical(image_1, conPikachus[y * _socot + j].gameObject, true);
						TestDiagonal(image_2, conPikachus[y * _socot + j].gameObject, true);
					}
					else
					{
						TestVertical(image_1, conPikachus[y * _socot + j].gameObject, false);
						TestDiagonal(image_2, conPikachus[y * _socot + j].gameObject, false);
					}
					return true;
				}
			}
			else
			{
				break;
			}
		}
		return false;
	}
	/// <summary>
	/// Shuffles remaining tiles among the cells they already occupy. It counts each kind, marks
	/// those cells -1, then deals the counts back into random -1 cells. Empty cells stay empty, and
	/// the rejection loop always ends because free slots equal copies to place.
	/// </summary>
	private void ReRandom()
	{
		//chua mang dg lu trong so luong con lam viec
		int[] tempSoLuongMuoi = new int[33];
		//cap nhat
		for (int i = 0; i < _sohang; i++)
		{
			for (int j = 0; j < _socot; j++)
			{
				// The count array is indexed by kind directly, so 33 slots cover kinds 1 to 32.
				// Slot 0 stays zero.
				if (_mangConPikachus[i, j] > 0)
				{
					tempSoLuongMuoi[_mangConPikachus[i, j]]++;
					_mangConPikachus[i, j] = -1;
				}
			}
		}
		List<Transform> tempBox = GridConPikachu.GetComponent<UIGrid>().GetChildList();
		for (int i = 0; i < tempSoLuongMuoi.Length; i++)
		{
			int tempCompare = 0;
			while (tempCompare < tempSoLuongMuoi[i])
			{
				int randomimap = UnityEngine.Random.Range(0, _sohang);
				int randomjmap = UnityEngine.Random.Range(0, _socot);
				if (_mangConPikachus[randomimap, randomjmap] == -1)
				{
					_mangConPikachus[randomimap, randomjmap] = i;
					// The grid child at the new cell is re-initialised so its display matches the
					// array.
					tempBox[randomimap * _socot + randomjmap].GetComponent<ConPikachuScripts>().KhoiTao(i, randomimap, randomjmap);
					tempCompare++;
				}
			}
		}
	}
	/// <summary>
	/// Tries every ordered pair of grid children with the same positive value at different
	/// positions against all four path shapes, with drawing off. It returns true at the first
	/// connectable pair.
	/// </summary>
	bool KiemTraConCaiAn()
	{
		List<Transform> conPikachus = GridConPikachu.GetComponent<UIGrid>().GetChildList();
		for (int i = 0; i < conPikachus.Count - 1; i++)
		{
			ConPikachuScripts tempCPikachu1 = conPikachus[i].transform.gameObject.GetComponent<ConPikachuScripts>();
			for (int j = 0; j < conPikachus.Count; j++)
			{
				ConPikachuScripts tempCPikachu2 = conPikachus[j].transform.gameObject.GetComponent<ConPikachuScripts>();
				if (tempCPikachu1.GiaTri == tempCPikachu2.GiaTri && tempCPikachu1.GiaTri > 0 && tempCPikachu2.GiaTri > 0)
				{
					if (tempCPikachu1.ChiSoCot != tempCPikachu2.ChiSoCot || tempCPikachu1.ChiSoHang != tempCPikachu2.ChiSoHang)
					{
						if (TestHorizontal(conPikachus[i].transform.gameObject, conPikachus[j].transform.gameObject, false))
						{
							return true;
						}
						else if (TestVertical(conPikachus[i].transform.gameObject, conPikachus[j].transform.gameObject, false))
						{
							return true;
						}
						else if (TestDiagonal(conPikachus[i].transform.gameObject, conPikachus[j].transform.gameObject, false))
						{
							return true;
						}
						else if (TestThree(conPikachus[i].transform.gameObject, conPikachus[j].transform.gameObject, false))
						{
							return true;
						}
					}
				}
			}
		}
		return false;
	}
	/// <summary>
	/// Same pair search as KiemTraConCaiAn, but the first connectable pair is highlighted. The bool
	/// result is not used by BtGoiYOnClick.
	/// </summary>
	bool GoiY()
	{
		List<Transform> conPikachus = GridConPikachu.GetComponent<UIGrid>().GetChildList();
		int tempCountCPikachus = 0;
		foreach (int tempCPikachuItem in _mangConPikachus)
		{
			if (tempCPikachuItem > 0)
			{
				tempCountCPikachus++;
			}
		}
		// With two or fewer tiles left, nothing is highlighted and the method reports success.
		if (tempCountCPikachus <= 2)
		{
			return true;
		}
		for (int i = 0; i < conPikachus.Count - 1; i++)
		{
			ConPikachuScripts tempCPikachu1 = conPikachus[i].transform.gameObject.GetComponent<ConPikachuScripts>();
			for (int j = 0; j < conPikachus.Count; j++)
			{
				ConPikachuScripts tempCPikachu2 = conPikachus[j].transform.gameObject.GetComponent<ConPikachuScripts>();
				if (tempCPikachu1.GiaTri == tempCPikachu2.GiaTri && tempCPikachu1.GiaTri > 0 && tempCPikachu2.GiaTri > 0)
				{
					if (tempCPikachu1.ChiSoCot != tempCPikachu2.ChiSoCot || tempCPikachu1.ChiSoHang != tempCPikachu2.ChiSoHang)
					{
						if (TestHorizontal(conPikachus[i].transform.gameObject, conPikachus[j].transform.gameObject, false))
						{
							// Setting the Animator's Chon to 1 gives the highlight that RunCheck
							// later resets to 0.
							conPikachus[i].GetComponent<Animator>().SetInteger("Chon", 1);
							conPikachus[j].GetComponent<Animator>().SetInteger("Chon", 1);
							return true;
						}
						else if (TestVertical(conPikachus[i].transform.gameObject, conPikachus[j].transform.gameObject, false))
						{
							conPikachus[i].GetComponent<Animator>().SetInteger("Chon", 1);
							conPikachus[j].GetComponent<Animator>().SetInteger("Chon", 1);
							return true;
						}
						else if (TestDiagonal(conPikachus[i].transform.gameObject, conPikachus[j].transform.gameObject, false))
						{
							conPikachus[i].GetComponent<Animator>().SetInteger("Chon", 1);
							conPikachus[j].GetComponent<Animator>().SetInteger("Chon", 1);
							return true;
						}
						else if (TestThree(conPikachus[i].transform.gameObject, conPikachus[j].transform.gameObject, false))
						{
							conPikachus[i].GetComponent<Animator>().SetInteger("Chon", 1);
							conPikachus[j].GetComponent<Animator>().SetInteger("Chon", 1);
							return true;
						}
					}
				}
			}
		}
		return false;
	}

	////////bien an
	///kieu an1 de mat
	void KieuAn1(GameObject go)
	{
		// Starts the tile's removal display and frees its cell in the board array.
		ConPikachuScripts cPikachuScripts = go.GetComponent<ConPikachuScripts>();
		cPikachuScripts.BiAn();
		_mangConPikachus[cPikachuScripts.ChiSoHang, cPikachuScripts.ChiSoCot] = -2;
	}
	//Di chuyen len tren
	void KieuAn2(GameObject go)
	{
		// Fills the removed cell by pulling each later cell in the column one row toward index 0,
		// up to the second-last row. The border row is never read as a tile, so the column's
		// trailing cell becomes empty.
		List<Transform> conpikachus = GridConPikachu.GetComponent<UIGrid>().GetChildList();
		ConPikachuScripts cPikachuScripts = go.GetComponent<ConPikachuScripts>();
		int chiSoCot = cPikachuScripts.ChiSoCot;
		for (int i = cPikachuScripts.ChiSoHang; i < _sohang - 1; i++)
		{
			// Only positive cells are pulled along. An empty source makes this cell empty too, so
			// a gap ends the compaction run.
			if (_mangConPikachus[i + 1, chiSoCot] > 0)
			{
				_mangConPikachus[i, chiSoCot] = _mangConPikachus[i + 1, chiSoCot];
				conpikachus[i * _socot + chiSoCot].position = conpikachus[(i + 1) * _socot + chiSoCot].position;
				conpikachus[i * _socot + chiSoCot].gameObject.GetComponent<ConPikachuScripts>().KhoiTao(_mangConPikachus[i + 1, chiSoCot], i, chiSoCot);
			}
			else
			{
				_mangConPikachus[i, chiSoCot] = -2;
				conpikachus[i * _socot + chiSoCot].gameObject.GetComponent<ConPikachuScripts>().KhoiTao(-2, i, chiSoCot);
			}
			// Re-lays out the grid after each step so child transforms match their cells again.
			GridConPikachu.GetComponent<UIGrid>().Reposition();
		}
	}
	//Di chuyen xuong duoi
	void KieuAn3(GameObject go)
	{
		// Mirror of KieuAn2 that pulls from lower row indices, walking from the removed row toward
		// row 1.
		List<Transform> conPikachus = GridConPikachu.GetComponent<UIGrid>().GetChildList();
		ConPikachuScripts cPikachuScripts = go.GetComponent<ConPikachuScripts>();
		int chiSoCot = cPikachuScripts.ChiSoCot;
		for (int i = cPikachuScripts.ChiSoHang; i > 0; i--)
		{
			if (_mangConPikachus[i - 1, chiSoCot] > 0)
			{
				_mangConPikachus[i, chiSoCot] = _mangConPikachus[i - 1, chiSoCot];
				conPikachus[i * _socot + chiSoCot].position = conPikachus[(i - 1) * _socot + chiSoCot].position;
				conPikachus[i * _socot + chiSoCot].gameObject.GetComponent<ConPikachuScripts>().KhoiTao(_mangConPikachus[i - 1, chiSoCot], i, chiSoCot);
			}
			else
			{
				_mangConPikachus[i, chiSoCot] = -2;
				conPikachus[i * _socot + chiSoCot].gameObject.GetComponent<ConPikachuScripts>().KhoiTao(-2, i, chiSoCot);
			}
			GridConPikachu.GetComponent<UIGrid>().Reposition();
		}
	}
	//Di chuyen sang phai
	void KieuAn4(GameObject go)
	{
		// Same compaction along the tile's row, pulling from higher column indices toward column
		// 0.
		List<Transform> conPikachus = GridConPikachu.GetComponent<UIGrid>().GetChildList();
		ConPikachuScripts cPikachuScripts = go.GetComponent<ConPikachuScripts>();
		int chiSoHang = cPikachuScripts.ChiSoHang;
		for (int i = cPikachuScripts.ChiSoCot; i < _socot - 1; i++)
		{
			if (_mangConPikachus[chiSoHang, i + 1] > 0)
			{
				_mangConPikachus[chiSoHang, i] = _mangConPikachus[chiSoHang, i + 1];
				conPikachus[chiSoHang * _socot + i].position = conPikachus[chiSoHang * _socot + i + 1].position;
				conPikachus[chiSoHang * _socot + i].gameObject.GetComponent<ConPikachuScripts>().KhoiTao(_mangConPikachus[chiSoHang, i + 1], chiSoHang, i);
			}
			else
			{
				_mangConPikachus[chiSoHang, i] = -2;
				conPikachus[chiSoHang * _socot + i].gameObject.GetComponent<ConPikachuScripts>().KhoiTao(-2, chiSoHang, i);
			}
			GridConPikachu.GetComponent<UIGrid>().Reposition();
		}
	}
	//Di chuyen sang trai
	void KieuAn5(GameObject go)
	{
		// Same compaction along the tile's row, pulling from lower column indices toward the
		// removed column's higher side.
		List<Transform> conPikachus = GridConPikachu.GetComponent<UIGrid>().GetChildList();
		ConPikachuScripts cPikachuScripts = go.GetComponent<ConPikachuScripts>();
		int chiSoHang = cPikachuScripts.ChiSoHang;
		for (int i = cPikachuScripts.ChiSoCot; i > 0; i--)
		{
			if (_mangConPikachus[chiSoHang, i - 1] > 0)
			{
				_mangConPikachus[chiSoHang, i] = _mangConPikachus[chiSoHang, i - 1];
				conPikachus[chiSoHang * _socot + i].position = conPikachus[chiSoHang * _socot + i - 1].position;
				conPikachus[chiSoHang * _socot + i].gameObject.GetComponent<ConPikachuScripts>().KhoiTao(_mangConPikachus[chiSoHang, i - 1], chiSoHang, i);
			}
			else
			{
				_mangConPikachus[chiSoHang, i] = -2;
				conPikachus[chiSoHang * _socot + i].gameObject.GetComponent<ConPikachuScripts>().KhoiTao(-2, chiSoHang, i);
			}
			GridConPikachu.GetComponent<UIGrid>().Reposition();
		}
	}
}
