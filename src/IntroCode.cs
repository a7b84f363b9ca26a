/*
 * Runs the title screen. Start caches the shared MainProcessCode, and it must run before init,
 * which clears the scene, builds the screen from prefabIntroBase, unlocks stages, resets counters
 * and timers, and refreshes the buttons. Then process is called each frame. It counts down the
 * reward portal timers and reacts to the start, ad, review, volume and hidden-counter inputs. All
 * state lives in static fields, so every instance shares it, and setStatus and checkRakuten need
 * objectIntroBase to have been created by init.
 */
using UnityEngine;

[System.Serializable]
public class IntroCode : MonoBehaviour {
	[System.NonSerialized]
	public static MainProcessCode mainProcessCode;
	public GameObject prefabIntroBase;
	[System.NonSerialized]
	public static GameObject objectIntroBase;
	[System.NonSerialized]
	public static int intro_count = 0;
	[System.NonSerialized]
	public static int intro_go_menu;

	[System.NonSerialized]
	public static float open_rakuten_timer = 0;
	[System.NonSerialized]
	public static float check_rakuten_timer;

	const float INTERVAL_RAKUTEN_TIMER = 5f;
	const int MAX_STAGE_NUM = 200;
	const float ADJUST_DELTA_TIME = 1f;

	const int BUTTON_REVIEW = 20000000;
	const int BUTTON_VOLUME_OFF = 20000001;
	const int BUTTON_VOLUME_ON = 20000002;
	const int BUTTON_START = 20000003;
	const int BUTTON_ADD = 20000023;

	// Use this for initialization
	public void Start () {
		// The component is stored in a static field, so init and process in any instance use
		// whichever one was found last.
		mainProcessCode = (MainProcessCode)GameObject.Find ("System/MainProcessCode").GetComponent (typeof(MainProcessCode)) ;
	}
	
	public void init() {
		int i;
		int allcount = 0;

		mainProcessCode.destroyAll ();

		MainProcessCode.main_state = MainProcessCode.STATE_INTRO;
		MainProcessCode.sub_state = 0;
		MainProcessCode.wait_timer = 0;

		objectIntroBase = Instantiate (prefabIntroBase) as GameObject;

		allcount = 0;
		// allcount tracks the next group expected, so the first stage of each group, in order, is
		// unlocked. For groups 0,0,1,1,2 the stages at 0, 2 and 4 open. A group number seen before
		// its turn is skipped.
		for (i = 0; i < MAX_STAGE_NUM; i++) {
			if (allcount == DataCode.getData_GROUP(i)) {
				if (MainProcessCode.data_clear [i] == DataCode.STAGE_LOCK) {
					MainProcessCode.data_clear [i] = DataCode.STAGE_OPEN;
				}
				allcount++;
			}
		}

		intro_count = 0;
		intro_go_menu = 0;

		open_rakuten_timer = 0;
		// The badge is checked once at once, and process then repeats the check every
		// INTERVAL_RAKUTEN_TIMER seconds.
		check_rakuten_timer = INTERVAL_RAKUTEN_TIMER;
		checkRakuten();

		setStatus();

		if (MainProcessCode.show_review) {
			mainProcessCode.showReview(true);

		}

		if (SoundCode.checkBGM() != 0) {
			SoundCode.playBGM(0, true);
		}
	}

	public void setStatus() {
		
		if (DataCode.USE_RAKUTEN == 0) {	
			objectIntroBase.transform.Find("anim/base/rakuten_mark").gameObject.SetActive (false);
			objectIntroBase.transform.Find("anim/base/INPUT_BUTTON_RAKUTEN").gameObject.SetActive (false);
		}

		// Only a volume of exactly 1.0 shows the ON button; any other value, including the 0 set
		// by the OFF button, shows OFF.
		if (MainProcessCode.data_volume == 1.0f) {
			objectIntroBase.transform.Find("anim/base/INPUT_BUTTON_SOUND_ON").gameObject.SetActive (true);
			objectIntroBase.transform.Find("anim/base/INPUT_BUTTON_SOUND_OFF").gameObject.SetActive (false);

		} else {
			objectIntroBase.transform.Find("anim/base/INPUT_BUTTON_SOUND_ON").gameObject.SetActive (false);
			objectIntroBase.transform.Find("anim/base/INPUT_BUTTON_SOUND_OFF").gameObject.SetActive (true);
		}
	}

	public void destroy() {

		if (objectIntroBase != null) {
			Destroy (objectIntroBase);
			objectIntroBase = null;
			Resources.UnloadAsset (objectIntroBase);
		}
	}

	public void process() {

		// A nonzero open_rakuten_timer means a portal open is pending. Until it runs out, all
		// button handling below is skipped. For example, setOpenRakutenTimer(0.1f) opens the
		// portal once about 0.1 seconds of frame time has passed.
		if (open_rakuten_timer != 0) {
			open_rakuten_timer -= Time.deltaTime * ADJUST_DELTA_TIME;
			if (open_rakuten_timer <= 0) {
				open_rakuten_timer = 0;
				openRakuten ();
			}
		} else {
			// 楽天の数を定期的にチェック
			check_rakuten_timer -= Time.deltaTime * ADJUST_DELTA_TIME;
			if (check_rakuten_timer <= 0) {
				check_rakuten_timer = INTERVAL_RAKUTEN_TIMER;
				checkRakuten();
			}
			
			if (mainProcessCode.checkInput(BUTTON_START) == true) {
				// The start button only acts while intro_go_menu is 0, which init sets.
				if (intro_go_menu == 0) {
					SoundCode.playSE (SoundCode.SE_SPAWN, true);
					mainProcessCode.setChangeState(MainProcessCode.STATE_SIRIES, 0);
				}

			}

			if (mainProcessCode.checkInput(BUTTON_ADD) == true) {
				SoundCode.playSE (SoundCode.SE_SPAWN, true);
				//広告があったら広告を流す
				if (( (MaioInitializer)GameObject.Find ("MaioInitializer").GetComponent(typeof(MaioInitializer)) ).CheckCanShow () == true) {
					// These flags on MainProcessCode record that an ad movie is playing and that
					// the portal timer is to be used.
					MainProcessCode.maio_movie_play = true;
					MainProcessCode.use_open_rakuten_timer = true;
					( (MaioInitializer)GameObject.Find ("MaioInitializer").GetComponent(typeof(MaioInitializer)) ).ShowAd ();
				} else {
					//広告がなければ楽天ポータルを開く
					setOpenRakutenTimer (0.1f);
				}
			}

			if (mainProcessCode.checkInput(BUTTON_REVIEW) == true) {
				SoundCode.playSE (SoundCode.SE_SPAWN, true);
				mainProcessCode.reviewCall();
			}
			
			if (mainProcessCode.checkInput(BUTTON_VOLUME_OFF) == true) {
				MainProcessCode.data_volume = 0;
				SoundCode.setBGMVolume (MainProcessCode.data_volume);
				SoundCode.setSEVolume (MainProcessCode.data_volume);
				mainProcessCode.saveData();
				setStatus();
				SoundCode.playSE (SoundCode.SE_SPAWN, true);
			}
			
			if (mainProcessCode.checkInput(BUTTON_VOLUME_ON) == true) {
				MainProcessCode.data_volume = 1.0f;
				SoundCode.setBGMVolume (MainProcessCode.data_volume);
				SoundCode.setSEVolume (MainProcessCode.data_volume);
				mainProcessCode.saveData();
				setStatus();
				SoundCode.playSE (SoundCode.SE_SPAWN, true);
			}
			
			if (mainProcessCode.checkInput(InputCode.INPUT_UP) == true) {
				intro_count++;
				Debug.Log ("intro_count:" + intro_count);
				// The check uses equality, so the all-clear and save run once, on the hundredth up
				// input since init reset the count.
				if (intro_count == 100) {
					SoundCode.playSE (SoundCode.SE_SPAWN, true);
					mainProcessCode.debugSetAllClear();
					mainProcessCode.saveData();
				}

			}
			
		}
		
	}

	public void invoke_GOTO_MENU() {
		mainProcessCode.setChangeState(MainProcessCode.STATE_MENU, 0);
	}

	public void setOpenRakutenTimer(float time) {
		open_rakuten_timer = time;
	}

	public void openRakuten() {
		RakutenReward.GetInstance ().OpenPortal ();

	}

	public void checkRakuten() {
		int num = 0;
		int i;
		
		num = RakutenReward.GetInstance ().GetUnclaimedCount ();
		
		// The unclaimed count is fetched even when USE_RAKUTEN is 0. In that case the badge is
		// left as setStatus hid it.
		if (DataCode.USE_RAKUTEN != 0) {
			if (num != 0) {
				i = num;
				// The displayed count is capped, so 150 unclaimed shows as 99.
				if (i >= 100) { i = 99; }
				
				objectIntroBase.transform.Find("anim/base/rakuten_mark").gameObject.SetActive (true);
				objectIntroBase.transform.Find("anim/base/rakuten_mark/count").GetComponent<TextMesh>().text = "" + i;

			} else {
				
				objectIntroBase.transform.Find("anim/base/rakuten_mark").gameObject.SetActive (false);
			}
		}
	}

	public void Main () { }

}
