using UnityEngine;
using UnityEngine.UI;

public partial class MenuCode : MonoBehaviour
{
	// *******************************
	// setStatus
	// *******************************
	public virtual void setStatus()
	{
		int i;
		int state;
		Transform content;
		
		content=objectMenuBase.transform.Find("anim/base/anim/base/Canvas/Scroll View/Viewport/Content");
		
		// One cell per stage of the selected group; its button code is the stage index within the
		// group, which process takes as stage_selected.
		for(i=0;i<MainProcessCode.max;i++)
		{
			state=MainProcessCode.data_clear[MainProcessCode.first_index+i];
			
			objectCellBase[i]=Instantiate(prefabCellBase) as GameObject;
			objectCellBase[i].transform.SetParent(content, false);
			objectCellBase[i].name=""+i;
			(objectCellBase[i].transform.Find("Text").GetComponent(typeof(Text)) as Text).text=DataCode.getData_STAGE_NAME(MainProcessCode.first_index+i);
			objectCellBase[i].transform.Find("lock").gameObject.SetActive(state==DataCode.STAGE_LOCK);
			objectCellBase[i].transform.Find("clear").gameObject.SetActive(state==DataCode.STAGE_CLEAR);
			(objectCellBase[i].GetComponent(typeof(UIButtonInputListenerCode)) as UIButtonInputListenerCode).code=i;
			// A locked stage takes no click.
			(objectCellBase[i].GetComponent(typeof(Button)) as Button).interactable=(state!=DataCode.STAGE_LOCK);
		}
	}
	
	// *******************************
	// updateCounter
	// *******************************
	public virtual void updateCounter()
	{
		int i;
		int clear_count=0;
		
		for(i=MainProcessCode.first_index;i<MainProcessCode.end_index;i++)
		{
			if(MainProcessCode.data_clear[i]==DataCode.STAGE_CLEAR) clear_count++;
		}
		
		// After counter_timer runs out, the header counts up by one a frame to the cleared count.
		if(counter_timer>0)
		{
			counter_timer-=Time.deltaTime;
		}
		else if(counter<clear_count)
		{
			counter++;
		}
		
		(objectMenuBase.transform.Find("anim/base/number_bg/text").GetComponent(typeof(TextMesh)) as TextMesh).text=counter+"/"+MainProcessCode.max;
	}
}
