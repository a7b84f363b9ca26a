/*
 * Runs the word-puzzle play screen: it builds the board from a prefab, fills it with the current
 * stage's question image, hints and word pieces, and handles input each frame. The stage is always
 * looked up as MainProcessCode.stage_selected + first_index. init must run first, because process
 * and the setStatus helpers reach UI objects through the static objectPlayBase. process sends
 * input to at most one open popup per frame, checked in a fixed order. When no popup is open, it
 * drives the main board instead: the player moves pieces between input buttons and answer slots,
 * and checkFix and checkAnswer judge the result. All state is static, so it is shared across
 * instances and survives until the next init.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class  PlayCode  : MonoBehaviour
{
	/// <summary>
	/// Component references found by scene path in Start; init and process use them without null
	/// checks, so Start must have run first.
	/// </summary>
	[NonSerialized] public static MainProcessCode  mainProcessCode;
	[NonSerialized] public static ConnectionCode  connectionCode;
	public GameObject  prefabPlayBase;
	/// <summary>
	/// Static handle to the instantiated board; every Find path in this class is relative to it.
	/// </summary>
	[NonSerialized] public static GameObject  objectPlayBase;
	/// <summary>
	/// Size of the answer-slot arrays and of the INPUT_BUTTON_SHOW_WORD0..6 button set.
	/// </summary>
	[NonSerialized] public const int  WORD_SHOW_MAX= 7;
	/// <summary>
	/// Size of the input-piece arrays and of the INPUT_BUTTON_INPUT_WORD0..13 button set;
	/// getDataWord covers exactly these 14 indices.
	/// </summary>
	[NonSerialized] public const int  WORD_INPUT_MAX= 14;
	/// <summary>
	/// Status markers stored in the show and input status arrays: WORD_USE means a piece occupies
	/// the slot or has been placed, and WORD_UNUSE means it is free.
	/// </summary>
	[NonSerialized] public const int  WORD_USE= 0;
	[NonSerialized] public const int  WORD_UNUSE= 1000;
	/// <summary>
	/// Popup-open flags. process tests them in this order and handles only the first one that is
	/// true, so a later popup's buttons are ignored while an earlier one is open.
	/// </summary>
	[NonSerialized] public static bool  popupConfig;
	[NonSerialized] public static bool  popupHintCheck;
	[NonSerialized] public static bool  popupHint1;
	[NonSerialized] public static bool  popupHint2;
	[NonSerialized] public static bool  popupQA;
	[NonSerialized] public static bool  popupQANext;
	[NonSerialized] public static bool  popupCheck;
	/// <summary>
	/// True while every answer slot is filled; checkFix keeps it in step with the
	/// input_base/fix_base swap.
	/// </summary>
	[NonSerialized] public static bool  fix;
	/// <summary>
	/// Which unlock route the hint-check popup offers: 0 is the questionnaire and 1 is a review;
	/// setStatusPopupHintCheck also has text for 2.
	/// </summary>
	[NonSerialized] public static int  hint_type;
	[NonSerialized] public static int  show_word_max;
	/// <summary>
	/// Slot filled by the most recent placement, used by the NO button to undo that one step.
	/// </summary>
	[NonSerialized] public static int  show_word_last_index;
	[NonSerialized] public static int  input_word_max;
	/// <summary>
	/// Number of questionnaire answers given in the current run, and the last answer (0 for yes, 1
	/// for no).
	/// </summary>
	[NonSerialized] public static int   qa_count;
	[NonSerialized] public static int   qa_select;
	/// <summary>
	/// Answer slots: status per slot, and the input-piece index each slot holds. Only the first
	/// show_word_max entries are reset per stage.
	/// </summary>
	[NonSerialized] public static int[]  show_word_status= new int[WORD_SHOW_MAX];
	[NonSerialized] public static int[]  show_word_index= new int[WORD_SHOW_MAX];
	/// <summary>
	/// Placed or free status per input piece, indexed like getDataWord.
	/// </summary>
	[NonSerialized] public static int[]  input_word_status= new int[WORD_INPUT_MAX];
	
	public virtual void  Start (){
		// GameObject.Find returns null if the path is missing, and the call would then throw here.
		mainProcessCode = (GameObject.Find("System/MainProcessCode").GetComponent(typeof(MainProcessCode)) as MainProcessCode);
		connectionCode = (GameObject.Find("System/ConnectionCode").GetComponent(typeof(ConnectionCode)) as ConnectionCode);
	}
	
	/// <summary>
	/// Resets to the play state, builds a fresh board and resets the popup flags. setGroupData runs
	/// before initPlay and setStatus, which read the stage data.
	/// </summary>
	public virtual void  init (){
		// Clears whatever screen was up before the new board is created.
		mainProcessCode.destroyAll();
		MainProcessCode.main_state = MainProcessCode.STATE_PLAY;
		MainProcessCode.sub_state = 0;
		MainProcessCode.wait_timer = 0;
		
		objectPlayBase = (Instantiate(prefabPlayBase) as GameObject);
		// The popup objects are switched on here. Whether they are seen is then driven by their
		// "popup_in"/"popup_out" animations and the boolean flags, not by SetActive.
		objectPlayBase.transform.Find("popupConfig").gameObject.SetActive(true);
		objectPlayBase.transform.Find("popupHint1").gameObject.SetActive(true);
		objectPlayBase.transform.Find("popupHint2").gameObject.SetActive(true);
		objectPlayBase.transform.Find("popupHintCheck").gameObject.SetActive(true);
		objectPlayBase.transform.Find("popupQA").gameObject.SetActive(true);
		objectPlayBase.transform.Find("popupQANext").gameObject.SetActive(true);
		objectPlayBase.transform.Find("popupCheck").gameObject.SetActive(true);
		
		popupConfig = false;
		popupHintCheck = false;
		popupHint1 = false;
		popupHint2 = false;
		popupQA = false;
		popupQANext = false;
		popupCheck = false;
		
		mainProcessCode.setGroupData(MainProcessCode.group_selected);
		
		initPlay();
		setStatus();
		
		// Sends "callLoad" by message to the scene object with that name; nothing happens if no
		// receiver defines it, but Find returning null would throw.
		GameObject.Find("ADGenerationMovieCode").SendMessage("callLoad");
	}
	
	/// <summary>
	/// Loads the stage's question sprite from Resources/Images and puts both hint texts into their
	/// popups. It is called once from init after initPlay.
	/// </summary>
	public virtual void  setStatus (){
		(objectPlayBase.transform.Find("anim/base/question_sprite").GetComponent(typeof(SpriteRenderer)) as SpriteRenderer).sprite = (Instantiate(Resources.Load("Images/" + DataCode.getData_QUEST_IMG_ID((MainProcessCode.stage_selected + MainProcessCode.first_index)), typeof(Sprite)) as Sprite) as Sprite);
		(objectPlayBase.transform.Find("popupHint1/anim/base/Canvas/Text").GetComponent(typeof(Text)) as Text).text = DataCode.getData_HINT_MES((MainProcessCode.stage_selected + MainProcessCode.first_index));
		(objectPlayBase.transform.Find("popupHint2/anim/base/Canvas/Text").GetComponent(typeof(Text)) as Text).text = DataCode.getData_HINT_MES_2((MainProcessCode.stage_selected + MainProcessCode.first_index));
	}
	
	/// <summary>
	/// Shows the sound-on button only when the volume is exactly 1.0; any other value, including 0,
	/// shows the sound-off button.
	/// </summary>
	public virtual void  setStatusPopupConfig (){
		if (MainProcessCode.data_volume == 1.0f){
			objectPlayBase.transform.Find("popupConfig/anim/base/INPUT_BUTTON_SOUND_ON").gameObject.SetActive(true);
			objectPlayBase.transform.Find("popupConfig/anim/base/INPUT_BUTTON_SOUND_OFF").gameObject.SetActive(false);
		}else{
			objectPlayBase.transform.Find("popupConfig/anim/base/INPUT_BUTTON_SOUND_ON").gameObject.SetActive(false);
			objectPlayBase.transform.Find("popupConfig/anim/base/INPUT_BUTTON_SOUND_OFF").gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// Sets the hint-check popup text for hint_type 0, 1 or 2; any other value leaves the text
	/// empty.
	/// </summary>
	public virtual void  setStatusPopupHintCheck (){
		var  text= "";
		
		if (hint_type == 0) text="アンケートに答えると\nヒントを見ることができます！";
		if (hint_type == 1) text="レビューするとヒントを見ることができます。";
		if (hint_type == 2) text="シェアするとヒントを見ることができます。";
		
		(objectPlayBase.transform.Find("popupHintCheck/anim/base/Canvas/Text").GetComponent(typeof(Text)) as Text).text = text;
	}
	
	/// <summary>
	/// Fills the questionnaire popup for question qa_count + 1. For example, with qa_count 0 and
	/// QA_USE_MAX 3 the counter reads "1/3". ConnectionCode.setQA is given a random value from 0 to
	/// 359 (Range excludes the upper int bound) before the question and answer labels are copied
	/// from DataCode.
	/// </summary>
	public virtual void  setStatusPopupQA (){
		var  i= 0;
		
		(objectPlayBase.transform.Find("popupQA/anim/base/text_count").GetComponent(typeof(TextMesh)) as TextMesh).text = (((qa_count + 1) + "/") + DataCode.QA_USE_MAX);
		i = UnityEngine.Random.Range(0,360);
		ConnectionCode.setQA(i);
		(objectPlayBase.transform.Find("popupQA/anim/base/Canvas/Text").GetComponent(typeof(Text)) as Text).text = DataCode.DATA_QA_MES;
		(objectPlayBase.transform.Find("popupQA/anim/base/text_yes").GetComponent(typeof(TextMesh)) as TextMesh).text = DataCode.DATA_QA_YES;
		(objectPlayBase.transform.Find("popupQA/anim/base/text_no").GetComponent(typeof(TextMesh)) as TextMesh).text = DataCode.DATA_QA_NO;
	}
	
	/// <summary>
	/// Shows the chosen answer, then swaps NEXT for END and changes the subtext once qa_count
	/// reaches QA_USE_MAX. It is called after qa_count has already been incremented.
	/// </summary>
	public virtual void  setStatusPopupQANext (){
		if (qa_select == 0) (objectPlayBase.transform.Find("popupQANext/anim/base/text").GetComponent(typeof(TextMesh)) as TextMesh).text = DataCode.DATA_QA_YES;
		if (qa_select == 1) (objectPlayBase.transform.Find("popupQANext/anim/base/text").GetComponent(typeof(TextMesh)) as TextMesh).text = DataCode.DATA_QA_NO;
		if (qa_count >= DataCode.QA_USE_MAX){
			objectPlayBase.transform.Find("popupQANext/anim/base/INPUT_BUTTON_NEXT").gameObject.SetActive(false);
			objectPlayBase.transform.Find("popupQANext/anim/base/INPUT_BUTTON_END").gameObject.SetActive(true);
			(objectPlayBase.transform.Find("popupQANext/anim/base/text_sub").GetComponent(typeof(TextMesh)) as TextMesh).text = "アンケートにご協力頂き\nありがとうございました！";
		}else{
			objectPlayBase.transform.Find("popupQANext/anim/base/INPUT_BUTTON_NEXT").gameObject.SetActive(true);
			objectPlayBase.transform.Find("popupQANext/anim/base/INPUT_BUTTON_END").gameObject.SetActive(false);
			(objectPlayBase.transform.Find("popupQANext/anim/base/text_sub").GetComponent(typeof(TextMesh)) as TextMesh).text = "次の質問をお答えください！";
		}
		
		// Starts an interstitial load at most once while MainProcessCode.interstitial_load is
		// false. DataCode.USE_INTERSTITIAL_IRON_SOURCE picks which of the two ad objects gets the
		// message.
		if (!MainProcessCode.interstitial_load){
			if (DataCode.USE_INTERSTITIAL_IRON_SOURCE == 0){
				GameObject.Find("AdMobInterstitialCode").SendMessage("DestroyInterstitial");
				GameObject.Find("AdMobInterstitialCode").SendMessage("LoadInterstitial");
				MainProcessCode.interstitial_load = true;
			}else{
				GameObject.Find("IronSourceCode").SendMessage("interstitial_load");
				MainProcessCode.interstitial_load = true;
			}
		}
	}
	
	public virtual void  destroy (){
		if (objectPlayBase != null){
			Destroy(objectPlayBase);
			objectPlayBase = null;
			Resources.UnloadAsset(objectPlayBase);
		}
	}
	
	/// <summary>
	/// Resets the board for the current stage. The number of answer slots equals the character
	/// length of the stage's WORD string, and input buttons whose piece text is empty are hidden.
	/// </summary>
	public virtual void  initPlay (){
		var  i= 0;
		var  x= 0;
		var  y= 0.0f;
		var  z= "";
		
		fix = false;
		
		objectPlayBase.transform.Find("anim/base/show_base").gameObject.SetActive(true);
		objectPlayBase.transform.Find("anim/base/input_base").gameObject.SetActive(true);
		objectPlayBase.transform.Find("anim/base/fix_base").gameObject.SetActive(false);
		
		Debug.Log("#ss:" + MainProcessCode.stage_selected);
		Debug.Log("#fi:" + MainProcessCode.first_index);
		
		// WORD is read as a length only, so show_word_max becomes its character count. The arrays
		// hold WORD_SHOW_MAX entries.
		x = (DataCode.getData_WORD((MainProcessCode.stage_selected + MainProcessCode.first_index)).Length );
		show_word_max = x;
		for (i = 0; i < show_word_max; i++){
			show_word_status[i] = WORD_UNUSE;
			show_word_index[i] = 0;
		}
		// Shifts show_base left by 0.375 for each slot beyond the first. For example, 5 slots give
		// x = -1.5 and a single slot gives 0.
		y = -0.375f * (x - 1);
		objectPlayBase.transform.Find("anim/base/show_base").localPosition = new Vector3(y, (objectPlayBase.transform.Find("anim/base/show_base").localPosition.y), (objectPlayBase.transform.Find("anim/base/show_base").localPosition.z));
		
		// Runs over all seven slot buttons, not just the used ones, so text left over from a
		// longer previous stage is cleared and the extra slots are hidden.
		for (i = 0; i < WORD_SHOW_MAX; i++){
			(objectPlayBase.transform.Find(("anim/base/show_base/INPUT_BUTTON_SHOW_WORD" + i) + "/text").GetComponent(typeof(TextMesh)) as TextMesh).text = "";
			if (i >= x) objectPlayBase.transform.Find("anim/base/show_base/INPUT_BUTTON_SHOW_WORD" + i).gameObject.SetActive(false);
			else  objectPlayBase.transform.Find("anim/base/show_base/INPUT_BUTTON_SHOW_WORD" + i).gameObject.SetActive(true);
		}
		
		// x is reused here to count the non-empty pieces, which become input_word_max.
		x = 0;
		for (i = 0; i < WORD_INPUT_MAX; i++){
			z = getDataWord(i);
			if (z == ""){
				objectPlayBase.transform.Find("anim/base/input_base/INPUT_BUTTON_INPUT_WORD" + i).gameObject.SetActive(false);
			}else{
				x++;
				objectPlayBase.transform.Find("anim/base/input_base/INPUT_BUTTON_INPUT_WORD" + i).gameObject.SetActive(true);
				(objectPlayBase.transform.Find(("anim/base/input_base/INPUT_BUTTON_INPUT_WORD" + i) + "/text").GetComponent(typeof(TextMesh)) as TextMesh).text = z;
			}
		}
		input_word_max = x;
		for (i = 0; i < input_word_max; i++){
			input_word_status[i] = WORD_UNUSE;
		}
	}
	
	/// <summary>
	/// Maps an input index to that stage's W0..W13 field. An index outside 0..13 returns "".
	/// </summary>
	public virtual string  getDataWord ( int  index  ){
		var  word= "";
		
		if (index == 0) word=DataCode.getData_W0((MainProcessCode.stage_selected + MainProcessCode.first_index));
		else if (index == 1) word=DataCode.getData_W1((MainProcessCode.stage_selected + MainProcessCode.first_index));
		else if (index == 2) word=DataCode.getData_W2((MainProcessCode.stage_selected + MainProcessCode.first_index));
		else if (index == 3) word=DataCode.getData_W3((MainProcessCode.stage_selected + MainProcessCode.first_index));
		else if (index == 4) word=DataCode.getData_W4((MainProcessCode.stage_selected + MainProcessCode.first_index));
		else if (index == 5) word=DataCode.getData_W5((MainProcessCode.stage_selected + MainProcessCode.first_index));
		else if (index == 6) word=DataCode.getData_W6((MainProcessCode.stage_selected + MainProcessCode.first_index));
		else if (index == 7) word=DataCode.getData_W7((MainProcessCode.stage_selected + MainProcessCode.first_index));
		else if (index == 8) word=DataCode.getData_W8((MainProcessCode.stage_selected + MainProcessCode.first_index));
		else if (index == 9) word=DataCode.getData_W9((MainProcessCode.stage_selected + MainProcessCode.first_index));
		else if (index == 10) word=DataCode.getData_W10((MainProcessCode.stage_selected + MainProcessCode.first_index));
		else if (index == 11) word=DataCode.getData_W11((MainProcessCode.stage_selected + MainProcessCode.first_index));
		else if (index == 12) word=DataCode.getData_W12((MainProcessCode.stage_selected + MainProcessCode.first_index));
		else if (index == 13) word=DataCode.getData_W13((MainProcessCode.stage_selected + MainProcessCode.first_index));
		
		return word;
	}
	
	/// <summary>
	/// Places input piece index into the leftmost free slot and records which piece went there and
	/// which slot was used last. If no slot is free, nothing changes.
	/// </summary>
	public virtual void  setInputToShowWord ( int index   ){
		var  i= 0;
		var  word= "";
		
		word = getDataWord(index);
		for (i = 0; i < show_word_max; i++){
			if (show_word_status[i] == WORD_UNUSE){
				show_word_status[i] = WORD_USE;
				show_word_index[i] = index;
				(objectPlayBase.transform.Find(("anim/base/show_base/INPUT_BUTTON_SHOW_WORD" + i) + "/text").GetComponent(typeof(TextMesh)) as TextMesh).text = word;
				// Marking the piece used and hiding its button keeps it from being placed twice;
				// process also checks this status before calling.
				input_word_status[index] = WORD_USE;
				objectPlayBase.transform.Find("anim/base/input_base/INPUT_BUTTON_INPUT_WORD" + index).gameObject.SetActive(false);
				show_word_last_index = i;
				break;
			}
		}
	}
	
	/// <summary>
	/// Reverses a placement: looks up which input piece slot index holds, frees and shows that
	/// piece again, and empties the slot. process only calls it for a slot marked WORD_USE.
	/// </summary>
	public virtual void  setShowToInputWord ( int index   ){
		var  i= 0;
		
		i = show_word_index[index];
		
		input_word_status[i] = WORD_UNUSE;
		objectPlayBase.transform.Find("anim/base/input_base/INPUT_BUTTON_INPUT_WORD" + i).gameObject.SetActive(true);
		show_word_status[index] = WORD_UNUSE;
		show_word_index[index] = 0;
		(objectPlayBase.transform.Find(("anim/base/show_base/INPUT_BUTTON_SHOW_WORD" + index) + "/text").GetComponent(typeof(TextMesh)) as TextMesh).text = "";
	}
	
	/// <summary>
	/// Counts filled slots. When all show_word_max are filled, it hides input_base and shows
	/// fix_base; otherwise it restores input_base. It is called after every placement or removal.
	/// </summary>
	public virtual void  checkFix (){
		var  i= 0;
		var  x= 0;
		
		for (i = 0; i < show_word_max; i++){
			if (show_word_status[i] == WORD_USE) x++;
		}
		if (x == show_word_max){
			fix = true;
			objectPlayBase.transform.Find("anim/base/input_base").gameObject.SetActive(false);
			objectPlayBase.transform.Find("anim/base/fix_base").gameObject.SetActive(true);
		}else{
			fix = false;
			objectPlayBase.transform.Find("anim/base/input_base").gameObject.SetActive(true);
			objectPlayBase.transform.Find("anim/base/fix_base").gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Joins the pieces in slot order and compares the result with WORD. For example, if slots hold
	/// pieces 2, 0 and 1, the guess is W2+W0+W1. Only an exact string match returns true.
	/// </summary>
	public virtual bool  checkAnswer (){
		var  i= 0;
		var  guess= "";
		var  result= false;
		
		for (i = 0; i < show_word_max; i++){
			guess = (guess + getDataWord(show_word_index[i]));
		}
		if (guess == DataCode.getData_WORD((MainProcessCode.stage_selected + MainProcessCode.first_index))) result=true;
		
		return result;
	}
	
	/// <summary>
	/// Per-frame input handler. The first open popup in the flag order takes the input. With none
	/// open, it handles board moves, undo, hints, config and back; several of these checks can fire
	/// in the same frame.
	/// </summary>
	public virtual void  process (){
		var  x= 0;
		
		if (popupConfig){
			if (mainProcessCode.checkInput(InputCode.INPUT_BUTTON_CLOSE)){
				SoundCode.playSE(SoundCode.SE_SELECT,true);
				popupConfig = false;
				mainProcessCode.setAnimation((objectPlayBase.transform.Find("popupConfig/anim").GetComponent(typeof(Animation)) as Animation), "popup_out");
			}
			if (mainProcessCode.checkInput(InputCode.INPUT_BUTTON_REVIEW)){
				SoundCode.playSE(SoundCode.SE_SELECT,true);
				mainProcessCode.reviewCall();
			}
			if (mainProcessCode.checkInput(InputCode.INPUT_BUTTON_SHARE)){
				SoundCode.playSE(SoundCode.SE_SELECT,true);
				mainProcessCode.shareCall(0, MainProcessCode.stage_selected, DataCode.getData_QUEST_IMG_ID((MainProcessCode.stage_selected + MainProcessCode.first_index)));
			}
			// The ON button is the one shown when the sound is on, so pressing it mutes (volume
			// 0). The OFF button restores volume 1. Each saves, then redraws the buttons.
			if (mainProcessCode.checkInput(InputCode.INPUT_BUTTON_SOUND_ON)){
				MainProcessCode.data_volume=0;
				SoundCode.setBGMVolume(MainProcessCode.data_volume);
				SoundCode.setSEVolume(MainProcessCode.data_volume);
				mainProcessCode.saveData();
				setStatusPopupConfig();
				// The select sound plays after the volume change, so it is silent when muting.
				SoundCode.playSE(SoundCode.SE_SELECT,true);
			}
			if (mainProcessCode.checkInput(InputCode.INPUT_BUTTON_SOUND_OFF)){
				MainProcessCode.data_volume=1;
				SoundCode.setBGMVolume(MainProcessCode.data_volume);
				SoundCode.setSEVolume(MainProcessCode.data_volume);
				mainProcessCode.saveData();
				setStatusPopupConfig();
				SoundCode.playSE(SoundCode.SE_SELECT,true);
			}
		}else if (popupHintCheck){
			if (mainProcessCode.checkInput(InputCode.INPUT_BUTTON_CLOSE)){
				SoundCode.playSE(SoundCode.SE_SELECT,true);
				popupHintCheck = false;
				mainProcessCode.setAnimation((objectPlayBase.transform.Find("popupHintCheck/anim").GetComponent(typeof(Animation)) as Animation), "popup_out");
			}
			// YES closes the check popup and then follows hint_type. Type 0 starts the
			// questionnaire from the first question. Types 1 and 2 call review or share and unlock
			// the second hint at once.
			if (mainProcessCode.checkInput(InputCode.INPUT_BUTTON_YES)){
				SoundCode.playSE(SoundCode.SE_SELECT,true);
				popupHintCheck = false;
				mainProcessCode.setAnimation((objectPlayBase.transform.Find("popupHintCheck/anim").GetComponent(typeof(Animation)) as Animation), "popup_out");
				
				if (hint_type == 0){
					qa_count = 0;
					qa_select = 0;
					setStatusPopupQA();
					popupQA = true;
					mainProcessCode.setAnimation((objectPlayBase.transform.Find("popupQA/anim").GetComponent(typeof(Animation)) as Animation), "popup_in");
					mainProcessCode.initRectangle();
					mainProcessCode.showRectangle(MainProcessCode.RECTANGLE_TYPE_NORMAL, 0, 1);
				}
				
				if (hint_type == 1){
					mainProcessCode.reviewCall();
					openHint2();
				}
				if (hint_type == 2){
					mainProcessCode.shareCall(0, MainProcessCode.stage_selected, DataCode.getData_QUEST_IMG_ID((MainProcessCode.stage_selected + MainProcessCode.first_index)));
					openHint2();
				}
			}
		}else if (popupHint1){
			if (mainProcessCode.checkInput(InputCode.INPUT_BUTTON_CLOSE)){
				SoundCode.playSE(SoundCode.SE_SELECT,true);
				popupHint1 = false;
				mainProcessCode.setAnimation((objectPlayBase.transform.Find("popupHint1/anim").GetComponent(typeof(Animation)) as Animation), "popup_out");
			}
		}else if (popupHint2){
			if (mainProcessCode.checkInput(InputCode.INPUT_BUTTON_CLOSE)){
				SoundCode.playSE(SoundCode.SE_SELECT,true);
				popupHint2 = false;
				mainProcessCode.setAnimation((objectPlayBase.transform.Find("popupHint2/anim").GetComponent(typeof(Animation)) as Animation), "popup_out");
			}
		}else if (popupQA){
			// Either answer counts as one question answered. qa_select records which one for
			// setStatusPopupQANext, and the next popup opens with a RECTANGLE_TYPE_COUNT_TRAP
			// rectangle using DataCode.TRAP_TIME1.
			if (mainProcessCode.checkInput(InputCode.INPUT_BUTTON_YES)){
				SoundCode.playSE(SoundCode.SE_SELECT,true);
				mainProcessCode.hideRectangle();
				qa_count++;
				qa_select = 0;
				popupQA = false;
				mainProcessCode.setAnimation((objectPlayBase.transform.Find("popupQA/anim").GetComponent(typeof(Animation)) as Animation), "popup_moment_out");
				setStatusPopupQANext();
				popupQANext = true;
				mainProcessCode.setAnimation((objectPlayBase.transform.Find("popupQANext/anim").GetComponent(typeof(Animation)) as Animation), "popup_moment_in");
				mainProcessCode.initRectangle();
				mainProcessCode.showRectangle(MainProcessCode.RECTANGLE_TYPE_COUNT_TRAP, DataCode.TRAP_TIME1, 1);
			}
			if (mainProcessCode.checkInput(InputCode.INPUT_BUTTON_NO)){
				SoundCode.playSE(SoundCode.SE_SELECT,true);
				mainProcessCode.hideRectangle();
				qa_count++;
				qa_select = 1;
				popupQA = false;
				mainProcessCode.setAnimation((objectPlayBase.transform.Find("popupQA/anim").GetComponent(typeof(Animation)) as Animation), "popup_moment_out");
				setStatusPopupQANext();
				popupQANext = true;
				mainProcessCode.setAnimation((objectPlayBase.transform.Find("popupQANext/anim").GetComponent(typeof(Animation)) as Animation), "popup_moment_in");
				mainProcessCode.initRectangle();
				mainProcessCode.showRectangle(MainProcessCode.RECTANGLE_TYPE_COUNT_TRAP, DataCode.TRAP_TIME1, 1);
			}
		}else if (popupQANext){
			// NEXT and END are handled the same; qa_count decides. At QA_USE_MAX or more the
			// questionnaire ends and the second hint opens; below it, the next question is shown.
			if (mainProcessCode.checkInput(InputCode.INPUT_BUTTON_NEXT) || mainProcessCode.checkInput(InputCode.INPUT_BUTTON_END)){
				SoundCode.playSE(SoundCode.SE_SELECT,true);
				if (qa_count >= DataCode.QA_USE_MAX){
					popupQANext = false;
					mainProcessCode.setAnimation((objectPlayBase.transform.Find("popupQANext/anim").GetComponent(typeof(Animation)) as Animation), "popup_out");
					mainProcessCode.hideRectangle();
					openHint2();
				}else{
					mainProcessCode.hideRectangle();
					popupQANext = false;
					mainProcessCode.setAnimation((objectPlayBase.transform.Find("popupQANext/anim").GetComponent(typeof(Animation)) as Animation), "popup_moment_out");
					setStatusPopupQA();
					popupQA = true;
					mainProcessCode.setAnimation((objectPlayBase.transform.Find("popupQA/anim").GetComponent(typeof(Animation)) as Animation), "popup_moment_in");
					mainProcessCode.initRectangle();
					mainProcessCode.showRectangle(MainProcessCode.RECTANGLE_TYPE_NORMAL, 0, 1);
				}
			}
		}else if (popupCheck){
			// Each YES1 decrements ignore_count. While it stays above 0 the answer is checked at
			// once; at 0 or below the check is delayed by DataCode.IGNORE_TIMER seconds through
			// Invoke.
			if (mainProcessCode.checkInput(InputCode.INPUT_BUTTON_YES1)){
				MainProcessCode.ignore_count-=1;
				if (MainProcessCode.ignore_count <= 0) Invoke("invoke_CHECK_ANSWER", DataCode.IGNORE_TIMER);
				else  Invoke("invoke_CHECK_ANSWER", 0);
			}
			if (mainProcessCode.checkInput(InputCode.INPUT_BUTTON_NO1)){
				SoundCode.playSE(SoundCode.SE_SELECT,true);
				popupCheck = false;
				mainProcessCode.setAnimation((objectPlayBase.transform.Find("popupCheck/anim").GetComponent(typeof(Animation)) as Animation), "popup_out");
			}
		}else{
			// Only the last matching piece button in this order is kept in x, and it is acted on
			// only if that piece is still unused.
			x = -1;
			if (mainProcessCode.checkInput(InputCode.INPUT_BUTTON_INPUT_WORD0)) x=0;
			if (mainProcessCode.checkInput(InputCode.INPUT_BUTTON_INPUT_WORD1)) x=1;
			if (mainProcessCode.checkInput(InputCode.INPUT_BUTTON_INPUT_WORD2)) x=2;
			if (mainProcessCode.checkInput(InputCode.INPUT_BUTTON_INPUT_WORD3)) x=3;
			if (mainProcessCode.checkInput(InputCode.INPUT_BUTTON_INPUT_WORD4)) x=4;
			if (mainProcessCode.checkInput(InputCode.INPUT_BUTTON_INPUT_WORD5)) x=5;
			if (mainProcessCode.checkInput(InputCode.INPUT_BUTTON_INPUT_WORD6)) x=6;
			if (mainProcessCode.checkInput(InputCode.INPUT_BUTTON_INPUT_WORD7)) x=7;
			if (mainProcessCode.checkInput(InputCode.INPUT_BUTTON_INPUT_WORD8)) x=8;
			if (mainProcessCode.checkInput(InputCode.INPUT_BUTTON_INPUT_WORD9)) x=9;
			if (mainProcessCode.checkInput(InputCode.INPUT_BUTTON_INPUT_WORD10)) x=10;
			if (mainProcessCode.checkInput(InputCode.INPUT_BUTTON_INPUT_WORD11)) x=11;
			if (mainProcessCode.checkInput(InputCode.INPUT_BUTTON_INPUT_WORD12)) x=12;
			if (mainProcessCode.checkInput(InputCode.INPUT_BUTTON_INPUT_WORD13)) x=13;
			if (x != -1 && input_word_status[x] == WORD_UNUSE){
				SoundCode.playSE(SoundCode.SE_SPAWN,true);
				setInputToShowWord(x);
				checkFix();
			}
			// Same pattern for the answer slots: tapping a filled slot sends its piece back to the
			// input row.
			x = -1;
			if (mainProcessCode.checkInput(InputCode.INPUT_BUTTON_SHOW_WORD0)) x=0;
			if (mainProcessCode.checkInput(InputCode.INPUT_BUTTON_SHOW_WORD1)) x=1;
			if (mainProcessCode.checkInput(InputCode.INPUT_BUTTON_SHOW_WORD2)) x=2;
			if (mainProcessCode.checkInput(InputCode.INPUT_BUTTON_SHOW_WORD3)) x=3;
			if (mainProcessCode.checkInput(InputCode.INPUT_BUTTON_SHOW_WORD4)) x=4;
			if (mainProcessCode.checkInput(InputCode.INPUT_BUTTON_SHOW_WORD5)) x=5;
			if (mainProcessCode.checkInput(InputCode.INPUT_BUTTON_SHOW_WORD6)) x=6;
			if (x != -1 && show_word_status[x] == WORD_USE){
				SoundCode.playSE(SoundCode.SE_SPAWN,true);
				setShowToInputWord(x);
				checkFix();
			}
			if (mainProcessCode.checkInput(InputCode.INPUT_BUTTON_YES)){
				SoundCode.playSE(SoundCode.SE_SELECT,true);
				popupCheck = true;
				mainProcessCode.setAnimation((objectPlayBase.transform.Find("popupCheck/anim").GetComponent(typeof(Animation)) as Animation), "popup_in");
			}
			// Undo removes only the piece in show_word_last_index. A second press with no new
			// placement finds that slot empty and just reruns checkFix.
			if (mainProcessCode.checkInput(InputCode.INPUT_BUTTON_NO)){
				SoundCode.playSE(SoundCode.SE_SELECT,true);
				if (show_word_status[show_word_last_index] == WORD_USE) setShowToInputWord(show_word_last_index);
				checkFix();
			}
			if (mainProcessCode.checkInput(InputCode.INPUT_BUTTON_HINT1)){
				SoundCode.playSE(SoundCode.SE_SELECT,true);
				popupHint1 = true;
				mainProcessCode.setAnimation((objectPlayBase.transform.Find("popupHint1/anim").GetComponent(typeof(Animation)) as Animation), "popup_in");
			}
			// Unlock order: a stage already marked in data_hint opens directly. Otherwise a free
			// hint is used while data_hint_count is below REVIEW_HINT_COUNT, and the count is
			// saved. After that, a player with data_is_review 1 is offered the questionnaire (type
			// 0); anyone else is sent to the review prompt (type 1).
			if (mainProcessCode.checkInput(InputCode.INPUT_BUTTON_HINT2)){
				SoundCode.playSE(SoundCode.SE_SELECT,true);
				if (MainProcessCode.data_hint[(MainProcessCode.stage_selected + MainProcessCode.first_index)] == 1) openHint2();
				else  if (MainProcessCode.data_hint_count < DataCode.REVIEW_HINT_COUNT){
					MainProcessCode.data_hint_count+=1;
					mainProcessCode.saveData();
					openHint2();
				}else if (MainProcessCode.data_is_review == 1){
					hint_type = 0;
					setStatusPopupHintCheck();
					popupHintCheck = true;
					mainProcessCode.setAnimation((objectPlayBase.transform.Find("popupHintCheck/anim").GetComponent(typeof(Animation)) as Animation), "popup_in");
				}else{
					hint_type = 1;
					MainProcessCode.show_review = true;
					MainProcessCode.show_review_type = 1;
					mainProcessCode.showReview(true);
				}
			}
			if (mainProcessCode.checkInput(InputCode.INPUT_BUTTON_CONFIG)){
				SoundCode.playSE(SoundCode.SE_SELECT,true);
				setStatusPopupConfig();
				popupConfig = true;
				mainProcessCode.setAnimation((objectPlayBase.transform.Find("popupConfig/anim").GetComponent(typeof(Animation)) as Animation), "popup_in");
			}
			if (mainProcessCode.checkInput(InputCode.INPUT_BUTTON_BACK)){
				SoundCode.playSE(SoundCode.SE_SELECT,true);
				mainProcessCode.setChangeState(MainProcessCode.STATE_MENU, 0);
			}
		}
	}
	
	/// <summary>
	/// Opens the second hint and marks the current stage in data_hint, then saves, so later presses
	/// on that stage open it without any unlock step.
	/// </summary>
	public virtual void  openHint2 (){
		popupHint2 = true;
		mainProcessCode.setAnimation((objectPlayBase.transform.Find("popupHint2/anim").GetComponent(typeof(Animation)) as Animation), "popup_in");
		MainProcessCode.data_hint[(MainProcessCode.stage_selected + MainProcessCode.first_index)] = 1;
		mainProcessCode.saveData();
	}
	
	/// <summary>
	/// Called by name through Invoke from the popupCheck branch, so renaming it breaks that
	/// string-based call.
	/// </summary>
	public virtual void  invoke_CHECK_ANSWER (){
		// Moves to the success screen on a right answer and the miss screen on a wrong one.
		if (checkAnswer()) mainProcessCode.setChangeState(MainProcessCode.STATE_SUCCESS, 1);
		else  mainProcessCode.setChangeState(MainProcessCode.STATE_MISS, 1);
	}
	
	public virtual void  Main (){}
	
	public PlayCode (){}
}
