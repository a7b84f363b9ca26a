/*
 * Runs the screen shown after a failed stage. init clears the scene, sets STATE_MISS, builds the
 * screen from its prefab and opens the popupShow popup over a counting banner. process then works
 * as a per-frame state machine. The static popup flags decide which popup receives input, and
 * process tests them in an if-else chain, so only the first true flag is handled in a frame. From
 * the base screen the player can return to the menu, share, retry, or ask for the answer. Asking
 * leads either through keyword popups or through a yes/no survey, both of which end in
 * STATE_SUCCESS. Interstitial ads are preloaded on init and between survey questions, and shown
 * when popupShow closes, paced by interstitial_counts[0].
 */
using UnityEngine;
using UnityEngine.UI;

[System.SerializableAttribute]
public class MissCode : MonoBehaviour
{
	[System.NonSerializedAttribute]
    public static MainProcessCode mainProcessCode;
	[System.NonSerializedAttribute]
    public static ConnectionCode connectionCode;
	
	public GameObject prefabMissBase;
	
	[System.NonSerializedAttribute]
    public static GameObject objectMissBase;
	
	/// <summary>
	/// One flag per popup. Each flag is true while its popup should take input, and process checks
	/// them in the order they are declared here.
	/// </summary>
	[System.NonSerializedAttribute]
	public static bool popupShow;
	[System.NonSerializedAttribute]
	public static bool popupAnswerCheck;
	[System.NonSerializedAttribute]
	public static bool popupQA;
	[System.NonSerializedAttribute]
	public static bool popupQANext;
	[System.NonSerializedAttribute]
	public static bool popupLine1;
	[System.NonSerializedAttribute]
	public static bool popupLine2;
	[System.NonSerializedAttribute]
	public static bool popupLineError;

	/// <summary>
	/// Number of survey questions answered in the current run. It is reset to 0 when the survey
	/// starts, increased on each yes or no, and compared with DataCode.QA_USE_MAX.
	/// </summary>
	[System.NonSerializedAttribute]
	public static int qa_count;
	/// <summary>
	/// Last survey answer: 0 for yes, 1 for no. Only setStatusPopupQANext reads it, to echo the
	/// chosen label.
	/// </summary>
	[System.NonSerializedAttribute]
	public static int qa_select;
	
	//---------------------------------------------------------------
	// public
	//---------------------------------------------------------------	
	// *******************************
	// Start
	// *******************************
	public virtual void Start()
	{
		// Both components are cached here, and init and process use them without checking for
		// null, so Start must run first.
		mainProcessCode=(MainProcessCode)GameObject.Find("System/MainProcessCode").GetComponent(typeof(MainProcessCode));
		connectionCode=(ConnectionCode)GameObject.Find("System/ConnectionCode").GetComponent(typeof(ConnectionCode));
	}
	
	// *******************************
	// init
	// *******************************
	public virtual void init()
	{
		mainProcessCode.destroyAll();
		
		MainProcessCode.main_state=MainProcessCode.STATE_MISS;
		MainProcessCode.sub_state=0;
		MainProcessCode.wait_timer=0;
		
		objectMissBase=Instantiate(prefabMissBase) as GameObject;
		// All seven popup objects are activated here. Which popup actually responds is decided by
		// the flags below, not by whether its object is active.
		objectMissBase.transform.Find("popupShow").gameObject.SetActive(true);
		objectMissBase.transform.Find("popupAnswerCheck").gameObject.SetActive(true);
		objectMissBase.transform.Find("popupQA").gameObject.SetActive(true);
		objectMissBase.transform.Find("popupQANext").gameObject.SetActive(true);
		objectMissBase.transform.Find("popupLine1").gameObject.SetActive(true);
		objectMissBase.transform.Find("popupLine2").gameObject.SetActive(true);
		objectMissBase.transform.Find("popupLineError").gameObject.SetActive(true);
		
		// The flags are static, so values left over from an earlier visit to this screen are
		// cleared before popupShow is opened.
		popupShow=false;
		popupAnswerCheck=false;
		popupQA=false;
		popupQANext=false;
		popupLine1=false;
		popupLine2=false;
		popupLineError=false;
		
		SoundCode.playSE(SoundCode.SE_OPEN, false);
		popupShow=true;
		mainProcessCode.setAnimation(objectMissBase.transform.Find("popupShow/anim").GetComponent(typeof(Animation)) as Animation, "popup_moment_in");
		
		//アドマップ
		mainProcessCode.initRectangle();
		// The banner starts in its counting mode with DataCode.TRAP_TIME0. Closing popupShow
		// replaces it with the normal mode.
		mainProcessCode.showRectangle(MainProcessCode.RECTANGLE_TYPE_COUNT_TRAP, DataCode.TRAP_TIME0, 0);
		
		setStatus();
		
		// An interstitial is requested only when none is marked as loaded. The flag is set right
		// after the request and cleared again when an ad is shown, so a second request waits for
		// the next show.
		if(!MainProcessCode.interstitial_load){
		// When USE_INTERSTITIAL_IRON_SOURCE is 0, the AdMobInterstitialCode object is used;
		// otherwise the IronSourceCode object is. SendMessage calls the method with the given name
		// on that object's components.
		if(DataCode.USE_INTERSTITIAL_IRON_SOURCE==0){
		GameObject.Find("AdMobInterstitialCode").SendMessage("DestroyInterstitial");
		GameObject.Find("AdMobInterstitialCode").SendMessage("LoadInterstitial");
		MainProcessCode.interstitial_load=true;
		}else{
		GameObject.Find("IronSourceCode").SendMessage("interstitial_load");
		MainProcessCode.interstitial_load=true;
		}}
		
	}
	
	// *******************************
	// setStatus
	// *******************************
	public virtual void setStatus()
	{
		objectMissBase.transform.Find("anim/base/INPUT_BUTTON_ANSWER").gameObject.SetActive(true);
	}
	
	
	// *******************************
	// setStatusPopupQA
	// *******************************
	public virtual void setStatusPopupQA()
	{
		// The counter shows a 1-based question number: with qa_count 0 and QA_USE_MAX 3 it reads
		// "1/3". The message and the yes/no labels are read from DataCode after setQA has run.
		int val;
		
		(objectMissBase.transform.Find("popupQA/anim/base/text_count").GetComponent(typeof(TextMesh)) as TextMesh).text=""+(qa_count+1)+"/"+DataCode.QA_USE_MAX;
		
		// The int overload of Random.Range excludes its upper bound, so val falls in 0 to 359.
		val=Random.Range(0, 360);
		ConnectionCode.setQA(val);
		(objectMissBase.transform.Find("popupQA/anim/base/Canvas/Text").GetComponent(typeof(Text)) as Text).text=""+DataCode.DATA_QA_MES;
		(objectMissBase.transform.Find("popupQA/anim/base/text_yes").GetComponent(typeof(TextMesh)) as TextMesh).text=""+DataCode.DATA_QA_YES;
		(objectMissBase.transform.Find("popupQA/anim/base/text_no").GetComponent(typeof(TextMesh)) as TextMesh).text=""+DataCode.DATA_QA_NO;
	}
	
	// *******************************
	// setStatusPopupQANext
	// *******************************
	public virtual void setStatusPopupQANext()
	{
		// The result popup repeats the label of the answer just chosen.
		if(qa_select==0){
		(objectMissBase.transform.Find("popupQANext/anim/base/text").GetComponent(typeof(TextMesh)) as TextMesh).text=""+DataCode.DATA_QA_YES;
		}
		if(qa_select==1){
		(objectMissBase.transform.Find("popupQANext/anim/base/text").GetComponent(typeof(TextMesh)) as TextMesh).text=""+DataCode.DATA_QA_NO;
		}
		
		// qa_count has already been increased when this runs. After the last answer, when qa_count
		// equals QA_USE_MAX, the END button and closing text replace the NEXT button.
		if(qa_count>=DataCode.QA_USE_MAX){
		objectMissBase.transform.Find("popupQANext/anim/base/INPUT_BUTTON_NEXT").gameObject.SetActive(false);
		objectMissBase.transform.Find("popupQANext/anim/base/INPUT_BUTTON_END").gameObject.SetActive(true);
		(objectMissBase.transform.Find("popupQANext/anim/base/text_sub").GetComponent(typeof(TextMesh)) as TextMesh).text="アンケートにご協力頂き\nありがとうございました！";
		}else{
		objectMissBase.transform.Find("popupQANext/anim/base/INPUT_BUTTON_NEXT").gameObject.SetActive(true);
		objectMissBase.transform.Find("popupQANext/anim/base/INPUT_BUTTON_END").gameObject.SetActive(false);
		(objectMissBase.transform.Find("popupQANext/anim/base/text_sub").GetComponent(typeof(TextMesh)) as TextMesh).text="次の質問をお答えください！";
		}
		
		// A new interstitial is preloaded between questions if the last one has been shown.
		if(!MainProcessCode.interstitial_load){
		if(DataCode.USE_INTERSTITIAL_IRON_SOURCE==0){
		GameObject.Find("AdMobInterstitialCode").SendMessage("DestroyInterstitial");
		GameObject.Find("AdMobInterstitialCode").SendMessage("LoadInterstitial");
		MainProcessCode.interstitial_load=true;
		}else{
		GameObject.Find("IronSourceCode").SendMessage("interstitial_load");
		MainProcessCode.interstitial_load=true;
		}}
	}
		
	// *******************************
	// setStatusPopupLine1
	// *******************************
	public virtual void setStatusPopupLine1()
	{
		(objectMissBase.transform.Find("popupLine1/anim/base/Canvas/InputField").GetComponent(typeof(InputField)) as InputField).text=""+string.Empty;
	}
	
	// *******************************
	// setStatusPopupLine2
	// *******************************
	public virtual void setStatusPopupLine2()
	{
		(objectMissBase.transform.Find("popupLine2/anim/base/text").GetComponent(typeof(TextMesh)) as TextMesh).text=""+DataCode.LINE_APP_NAME;
	}
	
	// *******************************
	// destroy
	// *******************************
	public virtual void destroy()
	{
		if(objectMissBase!=null)
		{
			Destroy(objectMissBase);
			objectMissBase=null;
			Resources.UnloadAsset(objectMissBase);
		}
	}
	
	// *******************************
	// process
	// *******************************
	public virtual void process()
	{
		// Holds the text typed into the keyword field when the complete button is pressed.
		string str=string.Empty;
		
		// Only one branch runs per frame. A popup flag earlier in this chain takes precedence over
		// any later one.
		if(popupShow){
						
		// Either the back button or the close button dismisses popupShow.
		if(mainProcessCode.checkInput(InputCode.INPUT_BUTTON_BACK) || mainProcessCode.checkInput(InputCode.INPUT_BUTTON_CLOSE)){
		SoundCode.playSE(SoundCode.SE_SELECT, true);
		popupShow=false;
		mainProcessCode.setAnimation(objectMissBase.transform.Find("popupShow/anim").GetComponent(typeof(Animation)) as Animation, "popup_moment_out");
	
		//アドマップ解除
		mainProcessCode.hideRectangle();
		mainProcessCode.showRectangle(MainProcessCode.RECTANGLE_TYPE_NORMAL, 0, 0);
		
		//お知らせ表示
		MainProcessCode.interstitial_counts[0]--;
		if(MainProcessCode.interstitial_counts[0]<=0){
		MainProcessCode.interstitial_counts[0]=DataCode.INTERSTITIAL_COUNT0;
		if(DataCode.USE_INTERSTITIAL_IRON_SOURCE==0){
		GameObject.Find("AdMobInterstitialCode").SendMessage("ShowInterstitial");
		// Clearing the load flag lets the next init or setStatusPopupQANext request a fresh
		// interstitial.
		MainProcessCode.interstitial_load=false;
		}else{
		GameObject.Find("IronSourceCode").SendMessage("interstitial_show");
		MainProcessCode.interstitial_load=false;
		}}
		}
				
		}else if(popupAnswerCheck){

		// Yes starts the survey. qa_count and qa_select are reset before setStatusPopupQA, so the
		// counter starts at question 1.
		if(mainProcessCode.checkInput(InputCode.INPUT_BUTTON_YES)){
		SoundCode.playSE(SoundCode.SE_SELECT, true);
		popupAnswerCheck=false;
		mainProcessCode.setAnimation(objectMissBase.transform.Find("popupAnswerCheck/anim").GetComponent(typeof(Animation)) as Animation, "popup_out");
		qa_count=0;
		qa_select=0;
		setStatusPopupQA();
		popupQA=true;
		mainProcessCode.setAnimation(objectMissBase.transform.Find("popupQA/anim").GetComponent(typeof(Animation)) as Animation, "popup_in");
		mainProcessCode.initRectangle();
		mainProcessCode.showRectangle(MainProcessCode.RECTANGLE_TYPE_NORMAL, 0, 1);
		}

		// Close returns to the base screen and puts the banner back in its normal mode.
		if(mainProcessCode.checkInput(InputCode.INPUT_BUTTON_CLOSE)){
		SoundCode.playSE(SoundCode.SE_SELECT, true);
		popupAnswerCheck=false;
		mainProcessCode.setAnimation(objectMissBase.transform.Find("popupAnswerCheck/anim").GetComponent(typeof(Animation)) as Animation, "popup_out");
		mainProcessCode.showRectangle(MainProcessCode.RECTANGLE_TYPE_NORMAL, 0, 0);
		}
		
		}else if(popupQA){
		
		if(mainProcessCode.checkInput(InputCode.INPUT_BUTTON_YES)){
		SoundCode.playSE(SoundCode.SE_SELECT, true);
		mainProcessCode.hideRectangle();
		// The count is increased before setStatusPopupQANext, which uses the new value to choose
		// between NEXT and END.
		qa_count++;
		qa_select=0;
		popupQA=false;
		mainProcessCode.setAnimation(objectMissBase.transform.Find("popupQA/anim").GetComponent(typeof(Animation)) as Animation, "popup_moment_out");
		setStatusPopupQANext();
		popupQANext=true;
		mainProcessCode.setAnimation(objectMissBase.transform.Find("popupQANext/anim").GetComponent(typeof(Animation)) as Animation, "popup_moment_in");
		mainProcessCode.initRectangle();
		mainProcessCode.showRectangle(MainProcessCode.RECTANGLE_TYPE_COUNT_TRAP, DataCode.TRAP_TIME1, 1);
		}
			
		if(mainProcessCode.checkInput(InputCode.INPUT_BUTTON_NO)){
		SoundCode.playSE(SoundCode.SE_SELECT, true);
		mainProcessCode.hideRectangle();
		qa_count++;
		// This branch is the same as the yes branch except that it records 1 as the answer.
		qa_select=1;
		popupQA=false;
		mainProcessCode.setAnimation(objectMissBase.transform.Find("popupQA/anim").GetComponent(typeof(Animation)) as Animation, "popup_moment_out");
		setStatusPopupQANext();
		popupQANext=true;
		mainProcessCode.setAnimation(objectMissBase.transform.Find("popupQANext/anim").GetComponent(typeof(Animation)) as Animation, "popup_moment_in");
		mainProcessCode.initRectangle();
		mainProcessCode.showRectangle(MainProcessCode.RECTANGLE_TYPE_COUNT_TRAP, DataCode.TRAP_TIME1, 1);
		}
						
		}else if(popupQANext){
		
		// Both buttons lead to the same handling. What happens next depends only on qa_count, not
		// on which button was pressed.
		if(mainProcessCode.checkInput(InputCode.INPUT_BUTTON_NEXT) || mainProcessCode.checkInput(InputCode.INPUT_BUTTON_END)){
		SoundCode.playSE(SoundCode.SE_SELECT, true);
		// After the last question the survey leads to the success screen; otherwise a fresh
		// question is set up and shown.
		if(qa_count>=DataCode.QA_USE_MAX){
		popupQANext=false; 
		mainProcessCode.setAnimation(objectMissBase.transform.Find("popupQANext/anim").GetComponent(typeof(Animation)) as Animation, "popup_out");
		mainProcessCode.hideRectangle();
		mainProcessCode.setChangeState(MainProcessCode.STATE_SUCCESS, 1);
		}else{
		mainProcessCode.hideRectangle();	
		popupQANext=false;
		mainProcessCode.setAnimation(objectMissBase.transform.Find("popupQANext/anim").GetComponent(typeof(Animation)) as Animation, "popup_moment_out");
		setStatusPopupQA();
		popupQA=true;
		mainProcessCode.setAnimation(objectMissBase.transform.Find("popupQA/anim").GetComponent(typeof(Animation)) as Animation, "popup_moment_in");
		mainProcessCode.initRectangle();
		mainProcessCode.showRectangle(MainProcessCode.RECTANGLE_TYPE_NORMAL, 0, 1);
		}
		}
						
		}else if(popupLine1){
				
		// Closing the keyword popup returns to the base screen with the normal banner.
		if(mainProcessCode.checkInput(InputCode.INPUT_BUTTON_LINE_CLOSE)){
		SoundCode.playSE(SoundCode.SE_SELECT, true);
		popupLine1=false;
		mainProcessCode.setAnimation(objectMissBase.transform.Find("popupLine1/anim").GetComponent(typeof(Animation)) as Animation, "popup_out");
		mainProcessCode.initRectangle();
		mainProcessCode.showRectangle(MainProcessCode.RECTANGLE_TYPE_NORMAL, 0, 0);
		}
		
		// Moves to popupLine2, which shows DataCode.LINE_APP_NAME through setStatusPopupLine2.
		if(mainProcessCode.checkInput(InputCode.INPUT_BUTTON_LINE_KEYGET)){
		SoundCode.playSE(SoundCode.SE_SELECT, true);
		popupLine1=false;
		mainProcessCode.setAnimation(objectMissBase.transform.Find("popupLine1/anim").GetComponent(typeof(Animation)) as Animation, "popup_out");
		popupLine2=true;
		setStatusPopupLine2();
		mainProcessCode.setAnimation(objectMissBase.transform.Find("popupLine2/anim").GetComponent(typeof(Animation)) as Animation, "popup_in");
		}
		
		if(mainProcessCode.checkInput(InputCode.INPUT_BUTTON_LINE_COMPLETE)){
		SoundCode.playSE(SoundCode.SE_SELECT, true);
		popupLine1=false;
		mainProcessCode.setAnimation(objectMissBase.transform.Find("popupLine1/anim").GetComponent(typeof(Animation)) as Animation, "popup_out");
		// The typed text must equal DataCode.LINE_KEYWARD exactly. On a match, data_line_keyward
		// is set to 1 and saved, so later presses of the answer button skip straight to
		// STATE_SUCCESS.
		str=(objectMissBase.transform.Find("popupLine1/anim/base/Canvas/InputField").GetComponent(typeof(InputField)) as InputField).text;
		if(str==DataCode.LINE_KEYWARD){
		MainProcessCode.data_line_keyward=1;
		mainProcessCode.saveData();
		mainProcessCode.setChangeState(MainProcessCode.STATE_SUCCESS, 1);
		}else{
		// popupLine1 is already cleared, and closing the error popup reopens popupLine1. The typed
		// text stays in the field, because only the answer button clears it through
		// setStatusPopupLine1.
		popupLineError=true;
		mainProcessCode.setAnimation(objectMissBase.transform.Find("popupLineError/anim").GetComponent(typeof(Animation)) as Animation, "popup_in");
		}
		}
			
		}else if(popupLine2){

		// Closing popupLine2 goes back to the keyword entry popup instead of the base screen.
		if(mainProcessCode.checkInput(InputCode.INPUT_BUTTON_LINE_CLOSE)){
		SoundCode.playSE(SoundCode.SE_SELECT, true);
		popupLine2=false;
		mainProcessCode.setAnimation(objectMissBase.transform.Find("popupLine2/anim").GetComponent(typeof(Animation)) as Animation, "popup_out");
		popupLine1=true;
		mainProcessCode.setAnimation(objectMissBase.transform.Find("popupLine1/anim").GetComponent(typeof(Animation)) as Animation, "popup_in");
		}
		
		if(mainProcessCode.checkInput(InputCode.INPUT_BUTTON_LINE_COPY)){
		SoundCode.playSE(SoundCode.SE_SELECT, true);
		// Puts DataCode.LINE_APP_NAME on the clipboard through the UniClipboardCode object, then
		// shows a native dialog.
		GameObject.Find("UniClipboardCode").SendMessage("set", DataCode.LINE_APP_NAME);
		GameObject.Find("NativeDialogCode").SendMessage("showDialogLineCopy", "コピーしました。,OK");
		}
		
		if(mainProcessCode.checkInput(InputCode.INPUT_BUTTON_LINE_LINK)){
		SoundCode.playSE(SoundCode.SE_SELECT, true);
		Application.OpenURL("https://line.me/R/ti/p/%40example-account");
		}
		
		}else if(popupLineError){

		if(mainProcessCode.checkInput(InputCode.INPUT_BUTTON_CLOSE)){
		SoundCode.playSE(SoundCode.SE_SELECT, true);
		popupLineError=false;
		mainProcessCode.setAnimation(objectMissBase.transform.Find("popupLineError/anim").GetComponent(typeof(Animation)) as Animation, "popup_out");
		popupLine1=true;
		mainProcessCode.setAnimation(objectMissBase.transform.Find("popupLine1/anim").GetComponent(typeof(Animation)) as Animation, "popup_in");
		}
				
		}else{
						
		// The base screen is active when no popup flag is set.
		if(mainProcessCode.checkInput(InputCode.INPUT_BUTTON_LIST)){
		SoundCode.playSE(SoundCode.SE_SELECT, true);
		mainProcessCode.hideRectangle();
		mainProcessCode.setChangeState(MainProcessCode.STATE_MENU, 0);
		}

		if(mainProcessCode.checkInput(InputCode.INPUT_BUTTON_SHARE)){
		SoundCode.playSE(SoundCode.SE_SELECT, true);
		// The share call passes the stage index within the group and an image id looked up by
		// overall index (stage_selected + first_index), without the +1 that analytics uses.
		mainProcessCode.shareCall(MainProcessCode.FIREBASE_SHARE, MainProcessCode.stage_selected, DataCode.getData_QUEST_IMG_ID(MainProcessCode.stage_selected+MainProcessCode.first_index));
		}

		if(mainProcessCode.checkInput(InputCode.INPUT_BUTTON_RETRY)){
		SoundCode.playSE(SoundCode.SE_SELECT, true);
		mainProcessCode.hideRectangle();
		//アナリティクス
		mainProcessCode.firebasePlayStage(MainProcessCode.stage_selected+MainProcessCode.first_index+1);
		mainProcessCode.setChangeState(MainProcessCode.STATE_PLAY, 0);
		}
	
		if(mainProcessCode.checkInput(InputCode.INPUT_BUTTON_ANSWER)){
		SoundCode.playSE(SoundCode.SE_SELECT, true);
		// When USE_LINE is 1, the answer is unlocked by a keyword, and a player who has already
		// entered it goes straight to STATE_SUCCESS. Otherwise the survey confirmation popup
		// opens.
		if(DataCode.USE_LINE==1)//LINEアカウントの記入機能あり
		{
				if(MainProcessCode.data_line_keyward==1){
				mainProcessCode.setChangeState(MainProcessCode.STATE_SUCCESS, 1);
				}else{
				popupLine1=true;
				// The input field is cleared each time the keyword popup is opened from here.
				setStatusPopupLine1();
				mainProcessCode.setAnimation(objectMissBase.transform.Find("popupLine1/anim").GetComponent(typeof(Animation)) as Animation, "popup_in");
				mainProcessCode.hideRectangle();
				}		
		}else{
		popupAnswerCheck=true;
		mainProcessCode.setAnimation(objectMissBase.transform.Find("popupAnswerCheck/anim").GetComponent(typeof(Animation)) as Animation, "popup_in");
		mainProcessCode.hideRectangle();
		}
		}
		
		}
	}
}
