using UnityEngine;
using UnityEngine.SocialPlatforms;

public class ButtonHandler : MonoBehaviour {
	private GameController gameController;

	void Start(){
		gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
	}

	/// <summary>
	/// Every button shares this handler and is told apart by its GameObject name, so renaming a
	/// scene object disconnects its button.
	/// </summary>
	void OnMouseDown(){
		string btn = transform.gameObject.name;
		//1 player
		if(btn == "1plrs"){
			//request interstital and init a new game
			gameController.adsGameObject.RequestInterstital();
			// Arguments are the AI flag for player one, the AI flag for player two, and
			// clean-sheet mode, as the rematch call shows.
			gameController.InitNewGame(false, true,false);
		}
		//2 players
		if(btn == "2plrs"){
			//request interstital and init a new game
			gameController.adsGameObject.RequestInterstital();
			gameController.InitNewGame(false, false,false);
		}
		//settings
		if(btn == "settings"){

			//set values for settings
			GameObject.Find("chechbox1").transform.FindChild("check").GetComponent<SpriteRenderer>().enabled = gameController.settingGoalSizes;
			GameObject.Find("chechbox2").transform.FindChild("check").GetComponent<SpriteRenderer>().enabled = gameController.settingDifferentBalls;
			GameObject.Find("chechbox3").transform.FindChild("check").GetComponent<SpriteRenderer>().enabled = gameController.settingSpecialModes;

			//hide main menu
			GameObject.Find("MainMenu").transform.position = new Vector3(999,999,999);

			//show settings menu
			GameObject.Find("SettingsMenu").transform.position = new Vector3(0,0,0);
		}
		//close settings
		if(btn == "close"){
			//show main menu
			GameObject.Find("MainMenu").transform.position = new Vector3(0,0,0);
			
			//hide settings menu
			GameObject.Find("SettingsMenu").transform.position = new Vector3(999,999,999);
		}

		//social network
		if(btn=="facebook"){
			Application.OpenURL("https://social.example/game-page");
		}

		if(btn=="android"){
			Application.OpenURL("https://store.example/apps/android-game");
		}

		if(btn=="iphone"){
			Application.OpenURL("https://store.example/apps/ios-game");
		}
		
		if(btn =="ButtonCleanSheet"){
			//request interstital and init a new game in clean sheet mode
			gameController.adsGameObject.RequestInterstital();
			gameController.InitNewGame(false,true,true);
		}

		//leaderboard
		if(btn == "ButtonLeaderboard" && !gameController.isAuthenticating){
			//check if player is logged in google games
			if(!Social.localUser.authenticated){
				//start authenticating
				gameController.isAuthenticating=true;
				// The flag blocks repeat taps until the callback clears it, whether sign-in
				// succeeds or fails.
				gameController.authenticatingText.text = "Authenticating...";
				gameController.authenticatingTextChild.text = "Authenticating...";

				//authenticate
				Social.localUser.Authenticate((bool success) => {
					//authentication ended, authentication status flag = false
					gameController.isAuthenticating=false;

					if(success){
						//success, hide text
						gameController.authenticatingText.text = string.Empty;
						gameController.authenticatingTextChild.text = string.Empty;

						//get record from registry
						int record = PlayerPrefs.GetInt("Record",0);

						// A stored record is posted on sign-in so play from before signing in
						// reaches the leaderboard; it is sent as it is, as the end of a game sends it.
						if(record > 0){
							//record > 0, report score if any
							Social.ReportScore(record, GameController.leaderBoardID,(bool success2) => {});
						}

						//show leaderboards
						Social.ShowLeaderboardUI();
					}else{
						//show "Authentication failed" text
						gameController.authenticatingText.text = "Authenticating failed";
						gameController.authenticatingTextChild.text = "Authenticating failed";
					}
				});
			}else{
				//is logged in leaderboard success, directly show leaderboards
				Social.ShowLeaderboardUI();
			}
		}

		//pause
		if(btn == "Pause"){	//toggle pause
			// Pause flips time scale between 0 and 1; physics and the Time.time-based respawn
			// delay stop while it is 0.
			if(Time.timeScale > 0){
				Time.timeScale = 0.0f;
			}else{
				Time.timeScale = 1.0f;
			}
		}

		//checkbox
		if(btn == "chechbox1"){	//checkboxes toggles in settings menu

			//save choice in registry
			if(gameController.settingGoalSizes){	//toggle false
				// Saved as 1 or 0 so the choice survives restarts.
				PlayerPrefs.SetInt("settingGoalSizes",0);
				gameController.settingGoalSizes=false;
			}else{	//toggle true
				PlayerPrefs.SetInt("settingGoalSizes",1);
				gameController.settingGoalSizes=true;
			}

			//show or hide checked image
			transform.FindChild("check").GetComponent<SpriteRenderer>().enabled = gameController.settingGoalSizes;
		}

		if(btn == "chechbox2"){
			
			//save choice in registry
			if(gameController.settingDifferentBalls){	//toggle false
				PlayerPrefs.SetInt("settingDifferentBalls",0);
				gameController.settingDifferentBalls=false;
			}else{	//toggle true
				PlayerPrefs.SetInt("settingDifferentBalls",1);
				gameController.settingDifferentBalls=true;
			}
			
			//show or hide checked image
			transform.FindChild("check").GetComponent<SpriteRenderer>().enabled = gameController.settingDifferentBalls;
		}

		if(btn == "chechbox3"){
			
			//save choice in registry
			if(gameController.settingSpecialModes){	//toggle false
				PlayerPrefs.SetInt("settingSpecialModes",0);
				gameController.settingSpecialModes=false;
			}else{	//toggle true
				PlayerPrefs.SetInt("settingSpecialModes",1);
				gameController.settingSpecialModes=true;
			}
			
			//show or hide checked image
			transform.FindChild("check").GetComponent<SpriteRenderer>().enabled = gameController.settingSpecialModes;
		}


		//end of game controls
		//quit game
		if(btn == "quit"){
			// Restore normal time first, otherwise quitting from pause would leave the game
			// stopped.
			Time.timeScale = 1.0f;
			gameController.ShowMenu();
		}
		//rematch
		if(btn == "rematch"){
			//request interstital and start new game with current game mode
			gameController.adsGameObject.RequestInterstital();
			// Rematch reuses the current players and mode.
			gameController.InitNewGame(gameController.isAI[0],gameController.isAI[1],gameController.cleanSheetMode);
		}
	}
}
