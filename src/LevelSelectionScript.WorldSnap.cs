/*
 * Scrolls the world-selection strip, handles button press scaling, picks the tapped object and
 * plays the unlock sequence for queued worlds. SnapToWorldButton steps by a given count, while
 * SnapToWorld chooses the target from the drag offset and the fling force in forceX. Both clear
 * userScrolControl while worldsHolder and SpaceHolder lerp, swap the page indicator sprites, push
 * glavaZaAnimiranje and move leteciTanjir over the new world. RaycastFunct tries the "Camera"
 * camera and then "Main Camera". AnimirajOtkljucanSvet consumes the head of toUnlock and chains
 * OtkljucajSvetNow for the next entry.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO.Compression;

public partial class LevelSelectionScript : MonoBehaviour
{

	/// <summary>
	/// Moves vred worlds from currentWorld and clamps the result to 0..10. A world index maps to a
	/// negative holder x, so world 3 targets x = -18.
	/// </summary>
	IEnumerator SnapToWorldButton(int vred)
	{
		if (GameObject.Find ("nivoZvezda") != null)
			Destroy(GameObject.Find("nivoZvezda"));
		if (SoundManager.soundOn)
			GameObject.Find("soundSwooshPlanet").GetComponent<AudioSource>().Play();
		userScrolControl=false;
		// Back among the worlds, the arrows that Awake hid for a reopened grid are shown again.
		GameObject.Find("ButtonLeft").SpriteRenderer().enabled=true;
		GameObject.Find("ButtonLeft").GetComponent<Collider>().enabled=true;
		GameObject.Find("ButtonRight").GetComponent<Collider>().enabled=true;
		GameObject.Find("ButtonRight").SpriteRenderer().enabled=true;
		float snapToValue = currentWorld;
		snapToValue += vred;
		if (snapToValue<0)
			snapToValue = 0;
		if (snapToValue>10)
			snapToValue = 10;
		// Indicators are looked up by name, so objects LevelIndicator0 to LevelIndicator10 must
		// exist.
		GameObject.Find("LevelIndicator"+currentWorld).GetComponent<SpriteRenderer>().sprite=notSelectedIndicator;
		GameObject.Find("LevelIndicator"+(int)snapToValue).GetComponent<SpriteRenderer>().sprite=selectedIndicator;
		// The impulse grows with the size of the jump: going from world 2 to world 3 gives
		// (2-3)*100 = -100 on x.
		glavaZaAnimiranje.GetComponent<Rigidbody>().AddForce((currentWorld-(int)snapToValue)*100,0,0,ForceMode.Impulse);
		currentWorld = (int)snapToValue;
		while(true)
		{
			// Each frame the holder moves 10*deltaTime of the remaining distance, and the loop
			// ends by placing it exactly once it is within 0.05. SpaceHolder follows at a smaller
			// scale: at world 5 its target x is 1-5/2.5 = -1.
			worldsHolder.transform.position = Vector3.Lerp (worldsHolder.transform.position,Vector3.left*snapToValue*6,10*Time.deltaTime);
			SpaceHolder.transform.position = Vector3.Lerp (SpaceHolder.transform.position,new Vector3(1-snapToValue/2.5f,0,9.424f),10*Time.deltaTime);
			if (Vector3.Distance(worldsHolder.transform.position,Vector3.left*snapToValue*6)<0.05f)
			{
				worldsHolder.transform.position = Vector3.left*snapToValue*6;
				break;
			}
			yield return new WaitForEndOfFrame();
		}
		// The ship's parent is placed at x = world*6 in local space, matching the holder offset.
		leteciTanjir.transform.parent.localPosition = new Vector3((int)snapToValue*6,2.790409f,1);
		leteciTanjir.GetComponent<Animation>().PlayQueued("Mapa tanjir se javlja",QueueMode.PlayNow);
		GameObject.Find("WARP leteceg tanjira").GetComponent<Animator>().Play("Worp za leteci tanjir",0,0);
		// A random value in 0..79 picks a text in bands of 20, and 60..79 keeps myCakeText.
		if (snapToValue==5)
		{
			string novaRechenica = LanguageManager.myCakeText;
			int randomValue = UnityEngine.Random.Range(0,80);
			if (randomValue<20)
				novaRechenica = LanguageManager.commingSoonText;
			else if (randomValue<40)
				novaRechenica = LanguageManager.notCakeText;
			else if (randomValue<60)
				novaRechenica = LanguageManager.cherryCakeText;
			
		}
		userScrolControl=true;
	}

	
	/// <summary>
	/// Here snapToValue is holder x divided by 6, so it is zero or negative and currentWorld is its
	/// negation.
	/// </summary>
	IEnumerator SnapToWorld()
	{
		if (GameObject.Find ("nivoZvezda") != null)
			Destroy(GameObject.Find("nivoZvezda"));
		if (SoundManager.soundOn)
			GameObject.Find("soundSwooshPlanet").GetComponent<AudioSource>().Play();
		userScrolControl=false;
		float snapToValue;
		// A fling faster than 30 moves one world past the nearest, in the direction of forceX. For
		// example, x = -13 and forceX = 40 give RoundToInt(-2.17)+1 = -1, which is world 1.
		if (Mathf.Abs(forceX)>30)
		{
			snapToValue = Mathf.RoundToInt(worldsHolder.transform.position.x/6) + Mathf.Sign(forceX);	
		}
		else if (currentWorld*-6-worldsHolder.transform.position.x<-0.7f)
		{
			snapToValue = (int)(worldsHolder.transform.position.x/6);	
		} else if (currentWorld*-6-worldsHolder.transform.position.x>0.7f)
		{
			snapToValue = (int)(worldsHolder.transform.position.x/6)-1;	
		} else {
			// Within 0.7 of the current world, the nearest world wins.
			snapToValue = Mathf.RoundToInt(worldsHolder.transform.position.x/6);		
		}
		if (snapToValue>0)
			snapToValue = 0;
		if (snapToValue<-10)
			snapToValue = -10;
		GameObject.Find("LevelIndicator"+currentWorld).GetComponent<SpriteRenderer>().sprite=notSelectedIndicator;
		GameObject.Find("LevelIndicator"+(int)-snapToValue).GetComponent<SpriteRenderer>().sprite=selectedIndicator;
		// currentWorld+snapToValue equals the old world minus the new one, the same impulse as in
		// SnapToWorldButton.
		glavaZaAnimiranje.GetComponent<Rigidbody>().AddForce((currentWorld+(int)snapToValue)*100,0,0,ForceMode.Impulse);
		currentWorld = (int)-snapToValue;
		while(true)
		{
			worldsHolder.transform.position = Vector3.Lerp (worldsHolder.transform.position,Vector3.right*snapToValue*6,10*Time.deltaTime);
			SpaceHolder.transform.position = Vector3.Lerp (SpaceHolder.transform.position,new Vector3(1+snapToValue/2.5f,0,9.424f),10*Time.deltaTime);
			if (Vector3.Distance(worldsHolder.transform.position,Vector3.right*snapToValue*6)<0.05f)
			{
				worldsHolder.transform.position = Vector3.right*snapToValue*6;
				break;
			}
			yield return new WaitForEndOfFrame();
		}
		leteciTanjir.transform.parent.localPosition = new Vector3((int)-snapToValue*6,2.790409f,1);
		leteciTanjir.GetComponent<Animation>().PlayQueued("Mapa tanjir se javlja",QueueMode.PlayNow);
		GameObject.Find("WARP leteceg tanjira").GetComponent<Animator>().Play("Worp za leteci tanjir",0,0);
		userScrolControl=true;
		// A value of -4 is world 4 and gets the same four-way random pick.
		if (snapToValue==-4)
		{string novaRechenica = LanguageManager.myCakeText;
			int randomValue = UnityEngine.Random.Range(0,80);
			if (randomValue<20)
				novaRechenica = LanguageManager.commingSoonText;
			else if (randomValue<40)
				novaRechenica = LanguageManager.notCakeText;
			else if (randomValue<60)
				novaRechenica = LanguageManager.cherryCakeText;
			
		}
	}

	/// <summary>
	/// Onoff 1 saves the scale in the shared scaleSave field and shrinks it to 80%, or to 97% for
	/// names containing "Mapa Sv". Onoff 2 restores the saved scale, and 3 also clears clickedOn.
	/// Because scaleSave is a single field, a restore must follow the press of the same button.
	/// Other Onoff values change nothing.
	/// </summary>
	void AnimateButton(GameObject btn, int Onoff)
	{
		
		if (btn.name=="Ivice za Windows")
			return;
		float MinusScale = 0.8f;
		if (btn.name.Contains("Mapa Sv"))
		{
			MinusScale = 0.97f;
		}
		if (Onoff==1)
		{
			scaleSave= btn.transform.localScale;
			btn.transform.localScale = scaleSave*MinusScale;
		} else if (Onoff==2)
		{
			btn.transform.localScale = scaleSave;
		} else if (Onoff==3)
		{
			
			btn.transform.localScale = scaleSave;
			clickedOn = null;
		}
	}

	GameObject RaycastFunct(Vector3 v)
	{
		
		
		// No object is picked while NewPlayAdsAds.activeObject.animOut is set.
		if (NewPlayAdsAds.activeObject.animOut)
			return null;
		Ray ray;
		// Adding Vector3.forward*10 only sets z, the depth of the screen point.
		ray = GameObject.Find("Camera").GetComponent<Camera>().ScreenPointToRay (v+Vector3.forward*10);
		RaycastHit hit;
		// The "Camera" camera is tried first with a range of 500, so its hits take priority. A
		// layer-12 hit returns null at once, without trying "Main Camera".
		if (Physics.Raycast (ray, out hit, 500))
		{
			if (hit.transform.gameObject.layer==12)
				return null;
			// While kupovinaSrca is set, any hit other than buyLife plays "Srce shop izlazi" on
			// "zivot kupovina" backwards from its end and clears the flag.
			if (kupovinaSrca && hit.transform.name!="buyLife")
			{
				GameObject.Find("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].speed=-1;
				GameObject.Find("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].normalizedTime=1;
				GameObject.Find("zivot kupovina").GetComponent<Animation>().Play("Srce shop izlazi");
				kupovinaSrca = false;
			}
			return hit.transform.gameObject;
		}
		ray = GameObject.Find("Main Camera").GetComponent<Camera>().ScreenPointToRay (v+Vector3.forward*10);
		if (Physics.Raycast (ray, out hit, 500))
		{
			if (hit.transform.gameObject.layer==12)
				return null;
			if (kupovinaSrca && hit.transform.name!="buyLife")
			{
				GameObject.Find("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].speed=-1;
				GameObject.Find("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].normalizedTime=1;
				GameObject.Find("zivot kupovina").GetComponent<Animation>().Play("Srce shop izlazi");
				kupovinaSrca = false;
			}
			return hit.transform.gameObject;
		}
		// A tap that hits nothing does the same.
		if (kupovinaSrca)
		{
			GameObject.Find("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].speed=-1;
			GameObject.Find("zivot kupovina").GetComponent<Animation>()["Srce shop izlazi"].normalizedTime=1;
			GameObject.Find("zivot kupovina").GetComponent<Animation>().Play("Srce shop izlazi");
			kupovinaSrca = false;
		}
		return null;
				
				
	}

	
	/// <summary>
	/// animOtk is the world number and its page index is animOtk-1. The UnlockedAnim pref is saved
	/// before anything else.
	/// </summary>
	IEnumerator AnimirajOtkljucanSvet(int animOtk)
	{
		Debug.Log ("Njaaaa"+animOtk);
		PlayerPrefs.SetInt("world"+animOtk+"UnlockedAnim",1);
		PlayerPrefs.Save();
		// If the world already has a star, it is not animated: its entry is popped and the next
		// queued unlock runs, as at the end below.
		if (PlayerPrefs.GetInt("world"+animOtk+"star1")>0)
		{
			animOtk =-1;
			toUnlock.RemoveAt(0);
			if (toUnlock.Count>0)
				StartCoroutine ("OtkljucajSvetNow", toUnlock[0]);
			else
				animiranjeOtkljucavanja = -1;
			yield break;
		}
		// Only worlds 2 to 10 set their skipDeactive flag and activate their map object. Other
		// values skip this step.
		switch (animOtk)
		{
		case 2:
			skipDeactive2 = true;
			MapaSvetovi_2.SetActive(true);
			break;
		case 3:
			skipDeactive3 = true;
			MapaSvetovi_3.SetActive(true);
			break;
		case 4:
			skipDeactive4 = true;
			MapaSvetovi_4.SetActive(true);
			break;
		case 5:
			skipDeactive5 = true;
			MapaSvetovi_5.SetActive(true);
			break;
		case 6:
			skipDeactive6 = true;
			MapaSvetovi_6.SetActive(true);
			break;
		case 7:
			skipDeactive7 = true;
			MapaSvetovi_7.SetActive(true);
			break;
		case 8:
			skipDeactive8 = true;
			MapaSvetovi_8.SetActive(true);
			break;
		case 9:
			skipDeactive9 = true;
			MapaSvetovi_9.SetActive(true);
			break;
		case 10:
			skipDeactive10 = true;
			MapaSvetovi_10.SetActive(true);
			break;
			
		}
		// The world starts hidden, with its star counter scaled to zero and its sprite dimmed to
		// 0.3 grey. One frame passes before the sound and the scroll.
		GameObject.Find ("skupljeneZvezde"+animOtk).transform.localScale = Vector3.zero;
		GameObject.Find("Mapa Svetovi_"+animOtk).SpriteRenderer().color = new Color (0.3f,0.3f,0.3f);
		yield return null;
		if (SoundManager.soundOn)
			GameObject.Find("soundUnlockPlanet").GetComponent<AudioSource>().Play();
		GameObject.Find("LevelIndicator"+currentWorld).GetComponent<SpriteRenderer>().sprite=notSelectedIndicator;
		GameObject.Find("LevelIndicator"+(animOtk-1)).GetComponent<SpriteRenderer>().sprite=selectedIndicator;
		glavaZaAnimiranje.GetComponent<Rigidbody>().AddForce((currentWorld-(animOtk-1))*100,0,0,ForceMode.Impulse);
		while(true)
		{
			// A fixed factor of 0.2 per frame is used here, not one scaled by frame time. For
			// world 6 (page 5) the space target x is 1-5/2.5 = -1.
			worldsHolder.transform.position = Vector3.Lerp (worldsHolder.transform.position,Vector3.left*(animOtk-1)*6,0.2f);
			SpaceHolder.transform.position = Vector3.Lerp (SpaceHolder.transform.position,new Vector3(1-(animOtk-1)/2.5f,0,9.424f),0.2f);
			if (Vector3.Distance(worldsHolder.transform.position,Vector3.left*(animOtk-1)*6)<0.05f)
			{
				worldsHolder.transform.position = Vector3.left*(animOtk-1)*6;
				break;
			}
			yield return new WaitForEndOfFrame();
		}
		leteciTanjir.transform.parent.localPosition = new Vector3((animiranjeOtkljucavanja-1)*6,2.790409f,1);
		leteciTanjir.GetComponent<Animation>().PlayQueued("Mapa tanjir se javlja",QueueMode.PlayNow);
		GameObject.Find("WARP leteceg tanjira").GetComponent<Animator>().Play("Worp za leteci tanjir",0,0);
		currentWorld = animOtk-1;
		// After a 0.2 s pause the lock clip plays forward and the world's collider is enabled.
		yield return new WaitForSeconds(0.2f);
		((GameObject.Find("Mapa Svetovi_"+animOtk)).transform.FindChild("Mapa zakljucana planeta")).GetComponent<Animation>()["kad otkljuca svet"].speed=1;
		((GameObject.Find("Mapa Svetovi_"+animOtk)).transform.FindChild("Mapa zakljucana planeta")).GetComponent<Animation>().Play("kad otkljuca svet");
		float zvezdeScale = 0;
		GameObject.Find("Mapa Svetovi_"+animOtk).GetComponent<Collider>().enabled=true;
		float svetScale = GameObject.Find("Mapa Svetovi_"+animOtk).SpriteRenderer().color.r;
		// Brightness and star scale rise by 0.05 per frame from 0.3 and from 0, about 20 frames
		// until the scale reaches 1. The colour is then set to pure white.
		while(zvezdeScale<1)
		{
			GameObject.Find("Mapa Svetovi_"+animOtk).SpriteRenderer().color = new Color(svetScale+0.05f,svetScale+0.05f,svetScale+0.05f);
			GameObject.Find ("skupljeneZvezde"+animOtk).transform.localScale = new Vector3(zvezdeScale+0.05f,zvezdeScale+0.05f,zvezdeScale+0.05f);
			svetScale+=0.05f;
			zvezdeScale+=0.05f;
			yield return new WaitForEndOfFrame();
		}
		GameObject.Find("Mapa Svetovi_"+animOtk).SpriteRenderer().color = new Color(1,1,1);
		animOtk = -1;
		// Stars are reloaded and toUnlock is logged before and after its head is removed. The next
		// entry is then started through OtkljucajSvetNow by name, or animiranjeOtkljucavanja is
		// set to -1 when the queue is empty.
		LoadStars ();
		string ispis = "";
		foreach (var item in toUnlock) {
			ispis+=item+"###";
		}
		Debug.Log (ispis);
		toUnlock.RemoveAt(0);
		ispis = "";
		foreach (var item in toUnlock) {
			ispis+=item+"###";
		}
		Debug.Log (ispis);
		if (toUnlock.Count>0)
			StartCoroutine ("OtkljucajSvetNow", toUnlock[0]);
		else
			animiranjeOtkljucavanja = -1;
	}


}
