/*
 * Plays the level-won sequence as one coroutine. It runs staged animations and sounds, then on
 * move missions spends the leftover moves marking random Normal or Chameleon pieces. Next it
 * repeatedly hands one unchecked special piece to the board and waits until brojLopticaKojeSeKrecu
 * is empty and proveriRupe is false. At the end it stores the high score, reports progress, fills
 * the pass window and shows star effects by the saved star count. It shares glavnaMatrica,
 * movesSoFar, brojLopticaKojeSeKrecu and proveriRupe with the rest of the class, and sets
 * animiranjeDoKraja only as its final step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Ovo je klasa koja se brine o igri, kreiranju izgleda ploce, brojanju poena, pokretanju brojaca potega,
/// komunikaciji sa server menadzerom... to je neka glavna okosnica igre. 
/// </summary>
public partial class InGameManager : MonoBehaviour
{
   /// <summary>
   /// The waits before the board is touched add up to 4.5 seconds, or 6.5 seconds on a move mission
   /// because of the bonus marker step.
   /// </summary>
   private IEnumerator PomocnoAnimiranjeKrajaPobeda(){
		// The clip's speed is set to 1 and its normalizedTime to 0 before Play, so it starts from
		// its first frame at normal speed whatever state it was left in.
		GameObject.Find("Interfejs Gameplay_ZVEZDA").GetComponent<Animation>()["Zvezda iskocila"].speed = 1;
		GameObject.Find("Interfejs Gameplay_ZVEZDA").GetComponent<Animation>()["Zvezda iskocila"].normalizedTime = 0f;
		GameObject.Find("Interfejs Gameplay_ZVEZDA").GetComponent<Animation>().Play("Zvezda iskocila");
		// Index 5 is the sprite shown with the "Winner tekst" state, and index 6 is used later
		// with "Game tekst iskace", so comboSprites needs at least seven entries.
		comboSpriteRenderer.sprite = comboSprites[5];
		comboSpriteRenderer.GetComponent<Animator>().Play("Winner tekst");
	    yield return new WaitForSeconds(2f);
		
	    GameObject.Find("TOP pamfleti holder").transform.position = new Vector3(-11.30231f, 21.22584f, 4);
	    GameObject.Find("Top pamfleti").GetComponent<Animation>().Play();
	    if(SoundManager.soundOn) GameObject.Find("soundCannon").GetComponent<AudioSource>().Play();
	    yield return new WaitForSeconds(.8f);

        // Stop is called before Play so the camera clip restarts from the beginning instead of
        // continuing from where it is.
        Camera.main.GetComponent<Animation>().Stop();
        Camera.main.GetComponent<Animation>().Play();
        yield return new WaitForSeconds(.7f);

	    GameObject.Find("Interfejs Gameplay_ZVEZDA").GetComponent<Animation>()["Zvezda se sklanja"].speed = 1;
	    GameObject.Find("Interfejs Gameplay_ZVEZDA").GetComponent<Animation>()["Zvezda se sklanja"].normalizedTime = 0f;
	    GameObject.Find("Interfejs Gameplay_ZVEZDA").GetComponent<Animation>().Play("Zvezda se sklanja");

	    yield return new WaitForSeconds(1f);

		// The piggy bank animation plays only when pustiPrase is true.
		if(pustiPrase)
	    	GameObject.Find("Kasica prasica").GetComponent<Animation>().Play();

	    if(IsTurnMission()){
	    	GameObject.Find("Bonus marker").GetComponent<Animation>()["Bonus marker izlazi"].speed = 1f;
	    	GameObject.Find("Bonus marker").GetComponent<Animation>()["Bonus marker izlazi"].normalizedTime = 0;
	    	GameObject.Find("Bonus marker").GetComponent<Animation>().Play("Bonus marker izlazi");
	    	yield return new WaitForSeconds(1f);
	    	GameObject.Find("Zaokruzuje anim").GetComponent<ParticleSystem>().Play();
	    	if(SoundManager.soundOn) GameObject.Find("soundZaokruzi").GetComponent<AudioSource>().Play();
	    	yield return new WaitForSeconds(1f);
	    }

        comboSpriteRenderer.sprite = comboSprites[6];
        comboSpriteRenderer.GetComponent<Animator>().Play("Game tekst iskace");
 	    maleckiAlien.Play("Malecki Bonus");
		
	    yield return new WaitForSeconds(1f);
		
		// For move missions this takes the moves left before the countdown below lowers
		// movesSoFar, so the analytics call near the end reports the original remainder.
		int preostaliPotezi = 0;
		int preostaloPotezaIliSekundi; //ovde cu staviti potege ili vreme, zavisno od koje misije se radi 
		if(IsTimeMission()){
		    preostaliPotezi = 0;
		    preostaloPotezaIliSekundi = secondsSoFar;
		}else{
		    preostaliPotezi = movesSoFar;
		    preostaloPotezaIliSekundi = preostaliPotezi;
		}

		bool anotherBreaker = false;
		GameObject iksPartikl = GameObject.Find("Iks udara");
		// Each leftover move marks one Normal or Chameleon piece, while the board has one, and
		// lowers both the local count and movesSoFar, so the counter shown on screen runs down
		// with the marking. Time missions skip this because preostaliPotezi stays 0.
		if(IsTurnMission() && preostaliPotezi != 0){
			while(preostaliPotezi != 0){
				// Each leftover move starts a scan at a random cell. The wraparound by modulo then
				// visits every cell once per scan. Because randY is advanced brojVrsta times per
				// column, each column starts at the same row; with 9 rows and randY 7, the rows
				// visited are 7, 8, 0 and so on up to 6.
				int randX = UnityEngine.Random.Range(0, brojKolona);
				int randY = UnityEngine.Random.Range(0, brojVrsta);
				int i,j;
				for(i = 0; i < brojKolona; i++){
					for(j = 0; j < brojVrsta; j++){
						// Empty cells and pieces already marked for destroy are skipped, so the
						// same piece is never chosen twice.
						if(glavnaMatrica[randX,randY] != null && glavnaMatrica[randX,randY].markedForDestroy == false){
							if(glavnaMatrica[randX, randY].tipLoptice.GemType == GemTypeEnum.Normal || glavnaMatrica[randX, randY].tipLoptice.GemType == GemTypeEnum.Chameleon)
							{
								iksPartikl.transform.position = new Vector3(randX, randY, -4);
								iksPartikl.GetComponent<ParticleSystem>().Play();
								preostaliPotezi--;
								movesSoFar--;
								listicZaPoteze.Play("Obrce se list");	
								GameObject.Find("movesText").GetComponent<TextMesh>().text = movesSoFar + "";
								// MarkCandy is started by name as its own coroutine. This loop
								// does not wait for it and only pauses 0.15 seconds before the
								// next move.
								StartCoroutine("MarkCandy", glavnaMatrica[randX,randY]);
								if(SoundManager.soundOn) GameObject.Find("soundZaokruzi").GetComponent<AudioSource>().Play();
								yield return new WaitForSeconds(0.15f);
								// anotherBreaker breaks out of both loops after a hit, so the next
								// move picks a fresh random start.
								anotherBreaker = true;
								break;
							}
						}
						randY = (randY + 1) % brojVrsta;
					}
					if(anotherBreaker) {anotherBreaker = false; break;}
					randX = (randX + 1) % brojKolona;
				}
				// A full scan that found nothing leaves the rest of the moves unmarked.
				if(i == brojKolona) break;
			}
			// After a 2-second pause the counter is forced to "0", even if the loop stopped early
			// with movesSoFar still above zero.
			yield return new WaitForSeconds(2f);
			GameObject.Find("movesText").GetComponent<TextMesh>().text = "0";
		}
		// Each pass takes the first unchecked special or special-minor piece in column-major
		// order. It flags the piece as moving with a successful chain at index 0 and adds it to
		// brojLopticaKojeSeKrecu for the board logic that processes that list. Setting
		// vecProverena keeps the piece from being chosen again.
		bool nothingFound = false;
		bool specialBreaker = false;
       	while(nothingFound == false){
       		nothingFound = true;
       		int i,j;
            for (i=0; i<brojKolona; i++)
            {
                for (j=0; j<brojVrsta; j++)
                {
                    if ((glavnaMatrica[i, j] != null) && (glavnaMatrica[i, j].markedForDestroy == false) && (glavnaMatrica[i, j].vecProverena == false))
                    {
                        if (glavnaMatrica[i,j].tipLoptice.IsSpecial() == true || glavnaMatrica[i, j].tipLoptice.IsSpecialMinor()==true)
                        {
                            nothingFound = false;
                            GemScript gem = glavnaMatrica[i, j];
                            gem.krecemSe = true;
                            gem.lanacUspesan = true;
                            gem.vecProverena = true;
                            gem.redniBrojUlancu = 0;
                            brojLopticaKojeSeKrecu.Add(gem);

                            specialBreaker = true;
                            break;
                        }
                    }

                }
                if(specialBreaker){specialBreaker=false; break;}
            }
            // proveriRupe is set on every pass, including the last one that finds nothing. The
            // coroutine then stays in the wait loop until the list is empty and proveriRupe is
            // false again. The outer loop ends only when a scan finds no special piece, so
            // specials still on the board after it settles are also picked up.
            proveriRupe = true;
            
            while( brojLopticaKojeSeKrecu.Count != 0 || proveriRupe)
            {
                yield return new WaitForSeconds(0.1f);
                yield return null;	
            }
            yield return null;	
      	}
	// The key joins world and level; world 2, level 5 gives "HighScoreW2L5". The value is read
	// again after the possible SetInt, so SetProgress and the labels get the stored maximum.
	int highcore = PlayerPrefs.GetInt("HighScoreW"+LoadWorld+"L"+LoadLevel);
	if(GameObject.Find("AnalyticsManager")!=null)
		AnalyticsManager.LevelPassed(LoadWorld, LoadLevel, 1, score, preostaloPotezaIliSekundi, IsTimeMission());
	if(score>highcore) {PlayerPrefs.SetInt("HighScoreW"+LoadWorld+"L"+LoadLevel, score);};
	highcore = PlayerPrefs.GetInt("HighScoreW"+LoadWorld+"L"+LoadLevel);
   // Progress is sent with startStars and the stored high score, not with this run's score.
   ServerManager.activeObject.SetProgress(LoadWorld, LoadLevel, startStars, highcore);
   PlayerPrefs.Save();
   GameObject.Find("HighScorePass").TextMesh().text = PlayerPrefs.GetInt("HighScoreW"+LoadWorld+"L"+LoadLevel).ToString(); //rec je o highScorePass u levelPass prozoru
   GameObject.Find("HighScorePass").transform.GetChild(0).TextMesh().text = PlayerPrefs.GetInt("HighScoreW"+LoadWorld+"L"+LoadLevel).ToString();
   // The displayed level number counts 20 levels per world; world 2, level 5 shows 25.
   GameObject.Find("LEVELPass").TextMesh().text = (((LoadWorld-1)*20)+LoadLevel).ToString();
   GameObject.Find("ScorePass").TextMesh().text = LanguageManager.ScoreInlineText + " " +score.ToString();
   
   GameObject.Find("Interfejs Gameplay_Kraj win").GetComponent<Animation>()["izlazi win"].normalizedTime = 0f;
   GameObject.Find("Interfejs Gameplay_Kraj win").GetComponent<Animation>()["izlazi win"].speed = 1f;
   GameObject.Find("Interfejs Gameplay_Kraj win").GetComponent<Animation>().Play("izlazi win");
   // The Restart, Menu and Next colliders are enabled here, so these buttons respond only once the
   // win window is animating in.
   GameObject.Find("Interfejs Gameplay_Kraj win").transform.FindChild("ButtonRestart").GetComponent<Collider>().enabled = true;
   GameObject.Find("Interfejs Gameplay_Kraj win").transform.FindChild("ButtonMenu").GetComponent<Collider>().enabled = true;
   GameObject.Find("Interfejs Gameplay_Kraj win").transform.FindChild("ButtonNext").GetComponent<Collider>().enabled = true;
      
   if(SoundManager.soundOn){
   	GameObject.Find("soundPassed").GetComponent<AudioSource>().Play();
   }
   Camera.main.GetComponent<Vignetting>().enabled = true;
	// This wait lets the win window animation play before the stars appear.
	yield return new WaitForSeconds(1.3f); //tu je animacija
	
       // The star count comes from a key such as "world2star5". Values 1, 2 and 3 play the
       // matching clip and emit bursts on the object, its first child and that child's first
       // child, with 0.4 seconds between stars. Any other value shows no star effects.
       if(PlayerPrefs.GetInt("world"+LoadWorld+"star"+LoadLevel) == 1)
        {
            GameObject.Find("Zvezdice za kraj").GetComponent<Animation>().Play("Dobio jednu zvezdu");
             GameObject.Find("efekti pojavila se 1zvezda").GetComponent<ParticleSystem>().Emit(3);
        		GameObject.Find("efekti pojavila se 1zvezda").transform.GetChild(0).GetComponent<ParticleSystem>().Emit(20);
        		GameObject.Find("efekti pojavila se 1zvezda").transform.GetChild(0).GetChild(0).GetComponent<ParticleSystem>().Emit(10);
            
        }
        if(PlayerPrefs.GetInt("world"+LoadWorld+"star"+LoadLevel) == 2)
        {
        	GameObject.Find("Zvezdice za kraj").GetComponent<Animation>().Play("Dobio dve zvezdice");
        	GameObject.Find("efekti pojavila se 1zvezda").GetComponent<ParticleSystem>().Emit(3);
        		GameObject.Find("efekti pojavila se 1zvezda").transform.GetChild(0).GetComponent<ParticleSystem>().Emit(20);
        		GameObject.Find("efekti pojavila se 1zvezda").transform.GetChild(0).GetChild(0).GetComponent<ParticleSystem>().Emit(10);
        		
        	yield return new WaitForSeconds(0.4f);
        	GameObject.Find("efekti pojavila se 2zvezda").GetComponent<ParticleSystem>().Emit(3);
        		GameObject.Find("efekti pojavila se 2zvezda").transform.GetChild(0).GetComponent<ParticleSystem>().Emit(20);
        		GameObject.Find("efekti pojavila se 2zvezda").transform.GetChild(0).GetChild(0).GetComponent<ParticleSystem>().Emit(10);
        }
        if(PlayerPrefs.GetInt("world"+LoadWorld+"star"+LoadLevel) == 3)
        {
        	GameObject.Find("Zvezdice za kraj").GetComponent<Animation>().Play("Dobio tri zvezdice");
        	GameObject.Find("efekti pojavila se 1zvezda").GetComponent<ParticleSystem>().Emit(3);
        		GameObject.Find("efekti pojavila se 1zvezda").transform.GetChild(0).GetComponent<ParticleSystem>().Emit(20);
        		GameObject.Find("efekti pojavila se 1zvezda").transform.GetChild(0).GetChild(0).GetComponent<ParticleSystem>().Emit(10);
        	yield return new WaitForSeconds(0.4f);
        	GameObject.Find("efekti pojavila se 2zvezda").GetComponent<ParticleSystem>().Emit(3);
        		GameObject.Find("efekti pojavila se 2zvezda").transform.GetChild(0).GetComponent<ParticleSystem>().Emit(20);
        		GameObject.Find("efekti pojavila se 2zvezda").transform.GetChild(0).GetChild(0).GetComponent<ParticleSystem>().Emit(10);
        	yield return new WaitForSeconds(0.4f);
        	GameObject.Find("efekti pojavila se 3zvezda").GetComponent<ParticleSystem>().Emit(3);
        		GameObject.Find("efekti pojavila se 3zvezda").transform.GetChild(0).GetComponent<ParticleSystem>().Emit(20);
        		GameObject.Find("efekti pojavila se 3zvezda").transform.GetChild(0).GetChild(0).GetComponent<ParticleSystem>().Emit(10);
        }
        // This flag is set only after every branch above has finished, including the star delays.
        animiranjeDoKraja = true;
    }
    
}
