using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class Ball : MonoBehaviour {
	public AudioClip whis;
	public AudioClip kick;
	private GameController gameController;
	public float respawnTime;
	
	void Start(){
		gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();

	}
	void Update(){
		// Respawn only after the two-second delay set by a goal or out-of-bounds, and never while
		// the menu shows or the game has ended.
		if(gameController.isWhistled && Time.time > respawnTime && !gameController.isEndOfGame && !gameController.menuVisible){
			RespawnBall();
			gameController.RespawnPlayers();
			gameController.isWhistled = false;
		}

		// A ball that falls off the field goes back to the centre with no whistle or score.
		if(transform.position.y < -10 && !gameController.menuVisible){
			rigidbody2D.velocity = Vector2.zero;
			rigidbody2D.angularVelocity = 0.0f;
			transform.position = Vector2.zero;
		}
	}

	void OnCollisionEnter2D(Collision2D col){
		//ball hit player, play kick audio
		if(col.transform.tag == "Player"){
			audio.PlayOneShot(kick);
		}
	}

	/// <summary>
	/// The isWhistled checks keep one event from counting twice while the ball stays inside a
	/// trigger.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col){
		//ball hit goal, calc score
		if(col.tag == "Goal" && !gameController.isWhistled){
			//play whistle
			audio.PlayOneShot(whis);

			gameController.isWhistled = true;
			//wait 2 seconds before respawning
			respawnTime = Time.time + 2;

			//show goal zoomer animation
			GameObject.Find("GoalSprite").GetComponent<Zoomer>().StartAnimating();

			//update score
			if(transform.position.x > 0){
				gameController.score[0]++;
			}else{
				gameController.score[1]++;
			}

			//update UI text
			gameController.SetScore();

			//check score
			if(gameController.cleanSheetMode){
				//clean sheet mode
				if(gameController.score[1]>0){
					//goal for second player ends the clean sheet game
					//get record
					int record = PlayerPrefs.GetInt("Record",0);

					// The stored record only rises; in clean-sheet mode it is the first player's
					// goals before conceding.
					if(gameController.score[0] > record){
						//post new record
						record = gameController.score[0];
						PlayerPrefs.SetInt("Record", record);
					}

					if(Social.localUser.authenticated){
						//report score
						Social.ReportScore(record, GameController.leaderBoardID,(bool success) => {});
					}

					//end game
					gameController.EndGame();
				}
			}else{
				//normal game mode
				if(gameController.score[0] == 5 || gameController.score[1] == 5){
					//end game
					gameController.EndGame();
				}
			}

		}
		//ball hit deadzone (out of bounds)
		if(col.tag == "OutOfBounds" && !gameController.isWhistled){
			//play whistle
			audio.PlayOneShot(whis);
			gameController.isWhistled = true;
			respawnTime = Time.time + 2;

			//show oob zoomer animation
			GameObject.Find("OutOfBoundsSprite").GetComponent<Zoomer>().StartAnimating();
		}
	}
		
	public void RespawnBall(){
		//change game mode
		gameController.RandomizeGameMode();

		//set position to zero and clear velocity with rotation
		rigidbody2D.velocity = Vector2.zero;
		rigidbody2D.angularVelocity = 0.0f;
		transform.position = Vector2.zero;

		//set random force on start
		int rnd = UnityEngine.Random.Range(0,2); 
		// Kick-off pushes the ball upward toward a random side, each side with equal chance.
		if(rnd == 0){
			rigidbody2D.AddForce(new Vector2(UnityEngine.Random.Range (0.5f,0.7f),UnityEngine.Random.Range(1f,2f)));
		}else{
			rigidbody2D.AddForce(new Vector2(UnityEngine.Random.Range (-0.5f,-0.7f),UnityEngine.Random.Range(1f,2f)));
		}
	}
}
