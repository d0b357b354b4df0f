/*
 * Moves the board and plays effects around the match logic. It raises the whole grid one row and
 * feeds in a new bottom row from digPrefabs, slides the dead-cell holder graphics up in step,
 * turns plain gems into rockets after a move, flashes chameleons and places line-blast particles.
 * It also shows or hides the end-of-level prompt and the collection scale. MoveTableUp starts
 * AnimateTableUp, which moves every gem up and calls NapraviNovRed for row -1; after 0.4 s it sets
 * proveriLance so the chain scan runs on the raised board. The members share the glavnaMatrica
 * grid, indexed [column,row], and find scene objects by name, so those names must exist in the
 * scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System;
using System.Linq;

public partial class InGameManager : MonoBehaviour {

		/// <summary>
		/// Copies glavnaMatrica into helpmmAtrica transposed into rows. helpmmAtrica[r].myArray[c]
		/// holds the gem at glavnaMatrica[c,r], so brojVrsta rows give brojVrsta arrays of
		/// brojKolona entries each.
		/// </summary>
		void GetHelpM(){
			helpmmAtrica=new MyArray[brojVrsta];
			for(int i=0;i<brojVrsta;i++){
			Debug.Log(111);
				helpmmAtrica[i]=new MyArray(brojKolona);
				for(int j=0;j<brojKolona;j++){
					helpmmAtrica[i].myArray[j]=glavnaMatrica[j,i];
					Debug.Log(2222);
				}
			}
		}
		/// <summary>
		/// Clears outOfLives and restarts the loading animation with the argument 1. It is started
		/// by name, so StopCoroutine with that same name can end it.
		/// </summary>
		void CloseReklama(){
			outOfLives = false;
			StartCoroutine("LoadingAnimacijaPojavljivanje",1);
		}

		/// <summary>
		/// Only in time missions does a raise show combo sprite 7, play "Winner tekst" and add 15
		/// to secondsSoFar. The board is raised in every mission type.
		/// </summary>
		void MoveTableUp(){
			if(IsTimeMission()){
				comboSpriteRenderer.sprite=comboSprites[7];
				comboSpriteRenderer.GetComponent<Animator>().Play("Winner tekst");
				StartCoroutine("QueueMessage");
				secondsSoFar += 15;
				Debug.Log("AAAAAAAA");
			}
			StartCoroutine("AnimateTableUp");
		}
		/// <summary>
		/// Checks every half second until the animator's base layer has left "Winner tekst", then
		/// plays that state once more. A message queued while one is running therefore comes after
		/// it.
		/// </summary>
		IEnumerator QueueMessage(){
			while(comboSpriteRenderer.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Winner tekst")){
				yield return new WaitForSeconds(0.5f);
			}
			comboSpriteRenderer.GetComponent<Animator>().Play("Winner tekst");
			yield return null;
		}

		/// <summary>
		/// Builds the new row at y = -1, below the grid, from the digPrefabs entry at
		/// digRepetition. The index wraps modulo brojVrsta: with 9 rows, call ten reuses entry 0.
		/// Column i reads its type character at i*3 and, for killer bombs, a two-digit number at
		/// i*3+1 and i*3+2, so the string needs at least brojKolona*3 characters.
		/// </summary>
		void NapraviNovRed(){
			string representingPrefab=digPrefabs[digRepetition];
			digRepetition=(digRepetition+1)%brojVrsta;
			for(int i=0;i<brojKolona;i++){
				GemScript novaL=(Instantiate(lopticaObjekat,new Vector3(i,-1,0),Quaternion.identity) as GameObject).GetComponent<GemScript>();
				novaL.transform.parent=lopticeHolder;
				novaL.polozajUmatrici=new Vector2(i,-1);
				novaL.targetPolozajUmatrici=new Vector2(i,-1);
				novaL.cuSeKrecem=novaL.krecemSe=false;
				novaL.brzinaKretanja=brzinaPada;
				novaL.smerKretanja=new Vector2(0,-1);
				novaL.Path=null;
				// The colour is random among the first brojRazlBoja colours. OfarbajSe receives it
				// together with the column's type character, and the checks below read the type
				// that results.
				int vrednost=(int)Gem.RandomEnum<GemColorEnum>(0,brojRazlBoja);
				novaL.OfarbajSe(vrednost,representingPrefab[i*3].ToString());
				if(novaL.tipLoptice.gemType==GemTypeEnum.FrozenKillerBomb || novaL.tipLoptice.gemType==GemTypeEnum.KillerBomb){
					// Example: the characters '0' and '7' after the type character join to "07",
					// so ActivateBomb receives 7.
					novaL.ActivateBomb(int.Parse(representingPrefab[i*3+1].ToString()+representingPrefab[i*3+2].ToString()));
				}
				if(novaL.tipLoptice.gemType == GemTypeEnum.Chameleon){
					novaL.ActivateChameleon();
				}
				// A dead cell in the new row hides DeadHolder(i-9), which is the i + j*9 name
				// AnimirajMrtvu uses with j = -1, and slides it up. An edge named ivica{i}-1 is
				// added only when the row 0 cell above is not dead; AnimirajMrtvu renames it for
				// row 0 when the slide ends.
				if(rotateDeadDig && novaL.tipLoptice.IsDead()){
					GameObject.Find("DeadHolder"+(i-9).ToString()).GetComponent<Renderer>().enabled=false;
					StartCoroutine(AnimirajMrtvu(i,-1));
					if(!glavnaMatrica[i,0].tipLoptice.IsDead()){
						GameObject ivica = Instantiate(donjaIvice,new Vector3(i,0,2),Quaternion.identity) as GameObject;
						ivica.transform.parent=iviceDonjeParent;
						ivica.name="ivica"+i+""+(-1);
					}
				}
				novaL.MoveFieldUp();
			}
		}

		IEnumerator AnimateTableUp(){
			// movingUp stays set for the whole raise, and nothing moves until a frame has passed.
			movingUp=true;
			yield return null;
			// Rows are visited from the top down. A dead cell starts its holder slide next to
			// MoveFieldUp only when rotateDeadDig is on.
			for(int j=brojVrsta-1;j>=0;j--){
				for(int i=0;i<brojKolona;i++){
					if(glavnaMatrica[i,j]!=null){
						if(glavnaMatrica[i,j].tipLoptice.IsDead() && rotateDeadDig){
							StartCoroutine(AnimirajMrtvu(i,j));	
						}
						glavnaMatrica[i,j].MoveFieldUp();
					}
				}
			}

			// The new row is made only after every existing gem has been told to move. The 0.4 s
			// wait covers the slides before animatingMovement is cleared and proveriLance asks for
			// a chain scan.
			NapraviNovRed();
			yield return new WaitForSeconds(0.4f);
			animatingMovement=false;
			proveriLance=true;
			movingUp=false;
		}

		/// <summary>
		/// Slides holder DeadHolder(i + j*9), and edge ivica{i}{j} if it exists, up at 10 units per
		/// second. It then snaps the holder back, hides it and shows the holder one row up, so the
		/// fixed holders only seem to move. Example: i = 3, j = -1 moves DeadHolder-6 and then
		/// shows DeadHolder3.
		/// </summary>
		IEnumerator AnimirajMrtvu(int i,int j){
			yield return null;
			Vector3 stPozIvice=Vector3.zero;
			GameObject ddHldr=GameObject.Find("DeadHolder"+(i+j*9).ToString());
			GameObject ivicHlp=GameObject.Find("ivica"+i+""+j);
			Vector3 stPoz=ddHldr.transform.position;
			if(ivicHlp){
				stPozIvice=ivicHlp.transform.position;
			}

			float moveBy=1;
			// Row 8 moves 0.78 instead of a full cell. At 10 units per second a full cell takes
			// about 0.1 s, well inside AnimateTableUp's 0.4 s wait.
			if(j==8){
				moveBy=0.78f;
			}
			float startmov=0;
			while(stPoz.y+moveBy>ddHldr.transform.position.y){
				// For the new row, startmov grows by deltaTime*10 until it passes 0.15, which is
				// about 0.015 s of frames. After that the holder hidden by NapraviNovRed is shown
				// each frame and startmov stops growing.
				if(j==-1 && startmov>0.15f){
					GameObject.Find("DeadHolder"+(i-9).ToString()).GetComponent<Renderer>().enabled=true;
				}
				else{
					startmov+=Time.deltaTime*10;
				}
				if(ivicHlp){
					ivicHlp.transform.Translate(0,Time.deltaTime*10,0);
				}
				ddHldr.transform.Translate(0,Time.deltaTime*10,0);
				yield return null;
			}
			// The edge ends exactly one unit above its start, even in row 8. It takes the next
			// row's name so that later calls find it under its new cell. The top row has no row
			// above, so there nothing is shown or renamed.
			ddHldr.transform.position=stPoz;
			ddHldr.GetComponent<Renderer>().enabled=false;
			if(ivicHlp){
				ivicHlp.transform.position=stPozIvice+Vector3.up;
			}
			if(j<brojVrsta-1){
				GameObject.Find("DeadHolder"+(i+(j+1)*9).ToString()).GetComponent<Renderer>().enabled=true;
				if(ivicHlp){
					ivicHlp.name="ivica"+i+""+(j+1);
				}
			}

		}

		void EndOfmoveRocket(){

			// Acts only while setRocket is set and rocketRate is nonzero. The flags after this
			// block are reset or raised on every call.
			if(rocketRate!=0 && setRocket){
				int postavljeno=0;
				Vector2 skip=new Vector2(-1,9);
				rocketTurnHelper=!rocketTurnHelper;
				// speedUpRocket grows by 0.1 per rocket turn. Once it passes 1, rocketRate gains
				// 0.5 and the counter restarts, so the rate rises about every ten turns.
				speedUpRocket+=0.1f;
				List<Vector2> pomLista = new List<Vector2>();
				foreach(Vector2 a in rocketPositions){
					pomLista.Add(a);
				}
				int brojac=0;
				if(speedUpRocket>1){
					rocketRate+=0.5f;
					speedUpRocket=0;
				}
				// The target is floor(rocketRate), plus the fraction on turns when
				// rocketTurnHelper is false. Example: rocketRate 1.5 allows 1 rocket on one turn
				// and 2 on the next, because postavljeno < 1.5 lets a second one through.
				while(postavljeno<Mathf.FloorToInt(rocketRate) + (rocketTurnHelper==true?0:rocketRate-Mathf.FloorToInt(rocketRate))){
					// Every pick removes its candidate, so no cell is tried twice. brojac and the
					// empty-list test end the loop when too few plain gems remain to reach the
					// target.
					if(brojac>rocketPositions.Length){
						break;
					}
					if(pomLista.Count<1){
						break;
					}
					brojac++;
					int izbor=UnityEngine.Random.Range(0,pomLista.Count);
					// Entries with a -1 coordinate, empty cells and gems marked for destruction
					// are dropped. Only Basic gems become rockets; any other type is dropped
					// without counting.
					if(pomLista[izbor]==skip || pomLista[izbor].x==-1 || pomLista[izbor].y==-1 || glavnaMatrica[((int)pomLista[izbor].x),(int)(pomLista[izbor].y)]==null || (glavnaMatrica[((int)pomLista[izbor].x),(int)(pomLista[izbor].y)]!=null && glavnaMatrica[((int)pomLista[izbor].x),(int)(pomLista[izbor].y)].markedForDestroy)){
						pomLista.RemoveAt(izbor);
						continue;
					}
					else {
						if(glavnaMatrica[((int)pomLista[izbor].x),(int)(pomLista[izbor].y)].tipLoptice.gemType==GemTypeEnum.Basic){

							glavnaMatrica[((int)pomLista[izbor].x),(int)(pomLista[izbor].y)].SwitchToRocket();
							pomLista.RemoveAt(izbor);
							postavljeno++;
						}
						else{
							pomLista.RemoveAt(izbor);
						}
						continue;
					}
				}
			}
			setRocket=false;
			checkForMoves=true;
			proveriLance=true;
			readyToFall = true;
		}
		
		/// <summary>
		/// Walks every cell and, for each unmarked chameleon, moves bljesakKameleon to it, 2 units
		/// back along z. It waits a frame, emits 10 particles and waits again, so the flashes play
		/// one after another, two frames apart.
		/// </summary>
		IEnumerator OznaciCharmeleon(){
		int i = 0;
		foreach(GemScript gem in glavnaMatrica)
		{
			i++;
			if(gem != null)
			{
				if(gem.markedForDestroy == false)
				{
					if(gem.tipLoptice.gemType == GemTypeEnum.Chameleon)
					{
						Debug.Log(111);
						bljesakKameleon.transform.position=gem.transform.position-Vector3.forward*2;
						yield return null;
						bljesakKameleon.Emit(10);
						yield return null;
					}
				}
			}
		}
		Debug.Log(i);
			yield return null;
		}

		void MoveMalog(){
		Debug.Log(111111);
			// Resets the MALECKI HOLDER4 child of "holder za animaciju" to no rotation and a fixed
			// local position. Both objects must be found by name.
			GameObject.Find("holder za animaciju").transform.FindChild("MALECKI HOLDER4").rotation=Quaternion.Euler(0,0,0);
			GameObject.Find("holder za animaciju").transform.FindChild("MALECKI HOLDER4").localPosition=new Vector3(0.753111f,0.753111f,0.753111f);
		}
		/// <summary>
		/// Colliders are turned off as well as renderers, so the hidden continue and end buttons
		/// cannot be pressed. Both masks then play their leaving animation.
		/// </summary>
		void HideEndContinue(){
			GameObject.Find("ContinueButton").GetComponent<Collider>().enabled=false;
			GameObject.Find("EndButton").GetComponent<Collider>().enabled=false;
			GameObject.Find("ContinueButton").GetComponent<Renderer>().enabled=false;
			GameObject.Find("EndButton").GetComponent<Renderer>().enabled=false;
			GameObject.Find("ContinuePriceText").GetComponent<Renderer>().enabled=false;
			GameObject.Find("ContinueText").GetComponent<Renderer>().enabled=false;
			GameObject.Find("endText").GetComponent<Renderer>().enabled=false;
			GameObject.Find("outOfMovesText").GetComponent<Renderer>().enabled=false;
			GameObject.Find("longOutOfMovesText").GetComponent<Renderer>().enabled=false;
			GameObject.Find("dodaci novi_3").GetComponent<Renderer>().enabled=false;
			GameObject.Find("maska druga").Animator().Play("Maska fail odlazi");
			GameObject.Find("maska prva").Animator().Play("Maska fail odlazi");
		}

		/// <summary>
		/// Places one of three line-blast particle systems, chosen by numb 1 to 3 (other values do
		/// nothing), at poz. Because 180 = 22.5*8, the child's start speed is 22.5*(grD - c) and
		/// the parent's is 22.5*(c - grL): 22.5 per cell to each bound. c is poz.x for rows and
		/// poz.y for columns. Example: c = 3, grL 0, grD 8 gives the child 112.5 and the parent
		/// 67.5.
		/// </summary>
		void PlayRowOrColumnBlast(Vector2 poz,int grL,int grD,bool horizontal, int numb){

			if(horizontal){
				switch (numb) {
		
				case 1:
					bljesakHorizontalna1.transform.position=new Vector3(poz.x,poz.y,0);
					bljesakHorizontalna1.transform.GetChild(0).GetComponent<ParticleSystem>().startSpeed=180-22.5f*(8-grD+poz.x);
					bljesakHorizontalna1.GetComponent<ParticleSystem>().startSpeed=22.5f*((poz.x)-grL);
					bljesakHorizontalna1.GetComponent<ParticleSystem>().Play();
					break;
				case 2:
					bljesakHorizontalna2.transform.position=new Vector3(poz.x,poz.y,0);
					bljesakHorizontalna2.transform.GetChild(0).GetComponent<ParticleSystem>().startSpeed=180-22.5f*(8-grD+poz.x);
					bljesakHorizontalna2.GetComponent<ParticleSystem>().startSpeed=22.5f*((poz.x)-grL);
					bljesakHorizontalna2.GetComponent<ParticleSystem>().Play();
					break;
				case 3:
					bljesakHorizontalna3.transform.position=new Vector3(poz.x,poz.y,0);
					bljesakHorizontalna3.transform.GetChild(0).GetComponent<ParticleSystem>().startSpeed=180-22.5f*(8-grD+poz.x);
					bljesakHorizontalna3.GetComponent<ParticleSystem>().startSpeed=22.5f*((poz.x)-grL);
					bljesakHorizontalna3.GetComponent<ParticleSystem>().Play();
					break;
				}
			}
			else{
				switch (numb) {

				case 1:
					bljesakVertikalna1.transform.position=new Vector3(poz.x,poz.y,0);
					bljesakVertikalna1.transform.GetChild(0).GetComponent<ParticleSystem>().startSpeed=180-22.5f*(8-grD+poz.y);
					bljesakVertikalna1.GetComponent<ParticleSystem>().startSpeed=22.5f*((poz.y)-grL);
					bljesakVertikalna1.GetComponent<ParticleSystem>().Play();
					break;
				case 2:
					bljesakVertikalna2.transform.position=new Vector3(poz.x,poz.y,0);
					bljesakVertikalna2.transform.GetChild(0).GetComponent<ParticleSystem>().startSpeed=180-22.5f*(8-grD+poz.y);
					bljesakVertikalna2.GetComponent<ParticleSystem>().startSpeed=22.5f*((poz.y)-grL);
					bljesakVertikalna2.GetComponent<ParticleSystem>().Play();
					break;
				case 3:
					bljesakVertikalna3.transform.position=new Vector3(poz.x,poz.y,0);
					bljesakVertikalna3.transform.GetChild(0).GetComponent<ParticleSystem>().startSpeed=180-22.5f*(8-grD+poz.y);
					bljesakVertikalna3.GetComponent<ParticleSystem>().startSpeed=22.5f*((poz.y)-grL);
					bljesakVertikalna3.GetComponent<ParticleSystem>().Play();
					break;
				}
			}

		}

		/// <summary>
		/// Candies take Sprites[0..5] by colour; other collect types take an ikoneZaMisije entry.
		/// Any colour or type not listed falls back to Sprites[0].
		/// </summary>
		Sprite VratiSprajt(CandyForCollecting g){
			if (g.tip==CollectTypeEnum.Candy){
				switch(g.boja){
					case GemColorEnum.Red:
						return Sprites[0];
					case GemColorEnum.Blue:
						return Sprites[1];
					case GemColorEnum.Green:
						return Sprites[2];
					case GemColorEnum.Yellow:
						return Sprites[3];
					case GemColorEnum.Orange:
						return Sprites[4];
					case GemColorEnum.Pink:
						return Sprites[5];
					default:
						return Sprites[0];

				}
			}
			else {
				if(g.tip==CollectTypeEnum.Bomb){
					return ikoneZaMisije[3];
				}
				if(g.tip==CollectTypeEnum.Stone){
					return ikoneZaMisije[1];
				}
				if(g.tip==CollectTypeEnum.SpecialSuper){
					return ikoneZaMisije[2];
				}
				if(g.tip==CollectTypeEnum.Rocket){
					return ikoneZaMisije[0];
				}
				if(g.tip==CollectTypeEnum.SpecialVertical){
					return ikoneZaMisije[5];
				}
				if(g.tip==CollectTypeEnum.SpecialHorizontal){
					return ikoneZaMisije[4];
				}
			}

			return Sprites[0];
		}

		/// <summary>
		/// Shows the balance scale and fills its two pans. Slot tas1stf{n} shows collectCandy[n-1]
		/// and tas2stf{n} shows collectCandy2[n-1], so the scene needs one slot per target.
		/// </summary>
		void EnableScale(){
			malecakBroji.SetActive(true);
			balanceAnim=GameObject.Find("balance").transform.GetChild(0).gameObject;
			balanceAnim.SpriteRenderer().enabled=true;
			GameObject.Find("vagica prva").SpriteRenderer().enabled=true;
			GameObject.Find("vagica druga").SpriteRenderer().enabled=true;
			GameObject.Find("vagica kazaljka").SpriteRenderer().enabled=true;
			GameObject.Find("vagica_4").SpriteRenderer().enabled=true;
			GameObject.Find("vagica lampica").SpriteRenderer().enabled=true;
			for(int i=0;i<collectCandy.Length;i++){
				GameObject.Find("tas1stf"+(i+1)).SpriteRenderer().enabled=true;
				GameObject.Find("tas1stf"+(i+1)).SpriteRenderer().sprite=VratiSprajt(collectCandy[i]);
			}
			for(int i=0;i<collectCandy2.Length;i++){
				GameObject.Find("tas2stf"+(i+1)).SpriteRenderer().enabled=true;
				GameObject.Find("tas2stf"+(i+1)).SpriteRenderer().sprite=VratiSprajt(collectCandy2[i]);
			}
			// Speed 0 with normalizedTime 0.5 holds "Vaga se krece" still at its midpoint instead
			// of playing it.
			balanceAnim.GetComponent<Animation>()["Vaga se krece"].speed=0;
		balanceAnim.GetComponent<Animation>()["Vaga se krece"].normalizedTime=0.5f;
			balanceAnim.GetComponent<Animation>().Play("Vaga se krece");
		}
	}
