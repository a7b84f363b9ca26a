/*
 * Runs the stage-select menu state. Start caches the MainProcessCode component. init clears the
 * scene, switches the shared state to STATE_MENU, builds the menu from its prefab, resets the
 * counter and loads the selected group's data. process then runs each frame, handling the back
 * button or a tapped stage cell. The menu root and the per-stage cells are kept in static fields
 * so that destroy can remove them. init must run after Start, because it calls through the cached
 * mainProcessCode.
 */
using UnityEngine;

[System.SerializableAttribute]
public partial class MenuCode : MonoBehaviour
{
	[System.NonSerializedAttribute]
    public static MainProcessCode mainProcessCode;
	
	public GameObject prefabMenuBase;
	public GameObject prefabCellBase;
	
	[System.NonSerializedAttribute]
    public static GameObject[] objectCellBase=new GameObject[DataCode.STAGE_MAX];
	
	[System.NonSerializedAttribute]
    public static GameObject objectMenuBase;
	
	[System.NonSerializedAttribute]
	public static int counter;
	[System.NonSerializedAttribute]
	public static float counter_timer;
		
	//---------------------------------------------------------------
	// public
	//---------------------------------------------------------------	
	// *******************************
	// Start
	// *******************************
	public virtual void Start()
	{
		mainProcessCode=(MainProcessCode)GameObject.Find("System/MainProcessCode").GetComponent(typeof(MainProcessCode));
	}
	
	// *******************************
	// init
	// *******************************
	public virtual void init()
	{
		mainProcessCode.destroyAll();
		
		MainProcessCode.main_state=MainProcessCode.STATE_MENU;
		MainProcessCode.sub_state=0;
		MainProcessCode.wait_timer=0;
		
		objectMenuBase=Instantiate(prefabMenuBase) as GameObject;
		// The template cell inside the scroll view content is hidden so that it does not appear as
		// a stage entry itself.
		objectMenuBase.transform.Find("anim/base/anim/base/Canvas/Scroll View/Viewport/Content/prefabCellBase").gameObject.SetActive(false);
		
		counter=0;
		// Both counter fields are reset on each entry to the menu, before updateCounter advances
		// them from process.
		counter_timer=0.2f;
		
		// Loads the data for group_selected before setStatus fills in the menu.
		mainProcessCode.setGroupData(MainProcessCode.group_selected);
		
		setStatus();
	}
	
	// *******************************
	// destroy
	// *******************************
	public virtual void destroy()
	{
		int i;
		
		if(objectMenuBase!=null)
		{
			Destroy(objectMenuBase);
			objectMenuBase=null;
			Resources.UnloadAsset(objectMenuBase);
		}
		
		i=0;
		while(i<DataCode.STAGE_MAX)
		{
			if(objectCellBase[i]!=null)
			{
				Destroy(objectCellBase[i]);
				objectCellBase[i]=null;
				Resources.UnloadAsset(objectCellBase[i]);
			}
			
			i++;
		}
	}
	
	// *******************************
	// process
	// *******************************
	public virtual void process()
	{
		int i;
		
		updateCounter();
								
		if(mainProcessCode.checkInput(InputCode.INPUT_BUTTON_BACK))
		{
			SoundCode.playSE(SoundCode.SE_SELECT, true);
			mainProcessCode.setChangeState(MainProcessCode.STATE_INTRO, 1);
		}
		
		i=mainProcessCode.checkUIButtonInput();
		// checkUIButtonInput returns -1 when no cell was pressed; any other value is stored as the
		// stage index within the current group.
		if(-1!=i)
		{
			SoundCode.playSE(SoundCode.SE_SELECT, true);
			MainProcessCode.stage_selected=i;
			Debug.Log("-----group:"+MainProcessCode.group_selected);
			Debug.Log("-----stage:"+MainProcessCode.stage_selected);
			
			// Analytics gets a 1-based overall stage number: with first_index 20 and cell 3 it
			// reports 24.
			mainProcessCode.firebasePlayStage(MainProcessCode.stage_selected+MainProcessCode.first_index+1);
			mainProcessCode.setChangeState(MainProcessCode.STATE_PLAY, 0);
		}
	}
}
