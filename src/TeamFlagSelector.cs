/*
 * Flag picker for the player and opponent teams, where each instance is one arrow button and its
 * BtnType picks which index it steps and in which direction. A click runs action_up, which moves a
 * shared static index through 0 to 9 while skipping the other side's index, saves it to
 * PlayerPrefs, starts an out animation and sets that side's state. Update waits for the out
 * animation to end, shows the new flag texture, plays the matching in animation and returns the
 * state to Default when that finishes. Until then, further clicks for that side are ignored.
 */
using UnityEngine;

[System.Serializable]
public class TeamFlagSelector : MonoBehaviour {

	public click_statess BtnType = click_statess.PlayerUp;
	public GUITexture pup_guitexture;
	public GUITexture pdown_guitexture;
	public GUITexture playerflages_guitexture;
	public GUITexture oppontflages_guitexture;
	

	public Texture2D[] flages_texture2d;
	public AudioClip click_BtnSound;
	public AudioClip swipeSound;
	public GameObject loading;

	/// <summary>
	/// Static, so every button instance reads and changes the same two indices; Start loads them
	/// from the saved preferences.
	/// </summary>
	static public int p_flage_no;
	static public int op_flage_no;

	public click_statess_player state_player = click_statess_player.Default;
	public click_statess_oppont state_oppont = click_statess_oppont.Default;
	
	public GameObject gameobject;

	public void btn_sound(){
		if (PlayerPrefs.GetInt("sound") == 1){
			audio.PlayOneShot(click_BtnSound);
		}
	}

	/// <summary>
	/// Only the PlayerUp instance plays the swipe clip, and only when the "sound" preference is 1.
	/// </summary>
	public void swipe_sound(){
		if (BtnType==click_statess.PlayerUp){
			if (PlayerPrefs.GetInt("sound") == 1){
				audio.PlayOneShot(swipeSound);
			}
		}
	}

	public void Start()
	{
		swipe_sound();
		p_flage_no = 0;
		// GetInt returns 0 for a missing key, and each saved index must lie within
		// flages_texture2d or the texture lookups below fail.
		p_flage_no = PlayerPrefs.GetInt("playerteam");
		op_flage_no = PlayerPrefs.GetInt("oppentsteam");
		playerflages_guitexture.texture = flages_texture2d[p_flage_no];
		oppontflages_guitexture.texture = flages_texture2d[op_flage_no];
		
	}

	public void Update()
	{
		switch (state_player)
		{
		   case click_statess_player.Default:
		   {

		   }
		   break;
		   
		   case click_statess_player.Up:
		   {
		   			// Up is set by action_up after it starts player_out; the flag texture is
		   			// swapped only once that animation has stopped, then player_in plays and the
		   			// state moves on to down.
		   			if(GameObject.Find("selectionmenu/player").animation.IsPlaying("player_out") == false)
		   			{
			   			playerflages_guitexture.texture = flages_texture2d[p_flage_no];
						GameObject.Find("selectionmenu/player").animation.Play("player_in");
						state_player = click_statess_player.down;
		   			}
		   }
		   break;
		   
		   case click_statess_player.down:
		   {
		   			// Returning to Default when player_in stops is what lets action_up accept the
		   			// next player click.
		   			if(GameObject.Find("selectionmenu/player").animation.IsPlaying("player_in") == false)
		   			{
						state_player = click_statess_player.Default;
		   			}
		   }
		   break;  
		   
		   // UpPressed and down_d repeat the same two steps with the downward animations started
		   // by the p_down case.
		   case click_statess_player.UpPressed:
		   {
		   			if(GameObject.Find("selectionmenu/player").animation.IsPlaying("player_outdown") == false)
		   			{
		   				playerflages_guitexture.texture = flages_texture2d[p_flage_no];
		   				GameObject.Find("selectionmenu/player").animation.Play("player_indown");
						state_player = click_statess_player.down_d;
		   			}
		   }
		   break;
		   
		   case click_statess_player.down_d:
		   {
		   			if(GameObject.Find("selectionmenu/player").animation.IsPlaying("player_indown") == false)
		   			{
						state_player = click_statess_player.Default;
		   			}
		   }
		   break;   
		}
		// The opponent side runs the same sequence on its own state, object and animation names,
		// independently of the player side.
		switch (state_oppont)
		{
		   case click_statess_oppont.Default:
		   {

		   }
		   break;
		   
		   case click_statess_oppont.Up:
		   {
		   			if(GameObject.Find("selectionmenu/opponent").animation.IsPlaying("opponent_out") == false)
		   			{
		   				oppontflages_guitexture.texture = flages_texture2d[op_flage_no];
		   				GameObject.Find("selectionmenu/opponent").animation.Play("opponent_in");
						state_oppont = click_statess_oppont.down;
		   			}
		   }
		   break;
		   
		   case click_statess_oppont.down:
		   {
		   			if(GameObject.Find("selectionmenu/opponent").animation.IsPlaying("opponent_in") == false)
		   			{
						state_oppont = click_statess_oppont.Default;
		   			}
		   }
		   break;  
		   
		   case click_statess_oppont.UpPressed:
		   {
		   			if(GameObject.Find("selectionmenu/opponent").animation.IsPlaying("opponent_outdown") == false)
		   			{
		   				oppontflages_guitexture.texture = flages_texture2d[op_flage_no];
		   				GameObject.Find("selectionmenu/opponent").animation.Play("opponent_indown");
						state_oppont = click_statess_oppont.down_d;
		   			}
		   }
		   break;
		   
		   case click_statess_oppont.down_d:
		   {
		   			if(GameObject.Find("selectionmenu/opponent").animation.IsPlaying("opponent_indown") == false)
		   			{
						state_oppont = click_statess_oppont.Default;
		   			}
		   }
		   break;   
		}
		
	}

	public void OnMouseEnter()
	{		   		
		btn_sound();
    }
	
	public void OnMouseExit()
	{
		
    }
	
	public void OnMouseUp()
	{
		action_up();
	}

	


	public void action_up()
	{
		switch(BtnType)
		{
			case click_statess.PlayerUp:
			{
						
						Debug.Log("up");
						// The click is accepted only once the previous swap animation cycle has
						// finished.
						if(state_player == click_statess_player.Default)
						{
							// Skips over the opponent's index so the two never match: with
							// p_flage_no 3 and op_flage_no 4 this moves to 5, while op_flage_no 6
							// gives 4.
							if(op_flage_no != p_flage_no + 1)
							{
								if(p_flage_no < 9)
								{
									p_flage_no += 1;
								}
								else
								{
									// Stepping past 9 wraps to 0, or to 1 if the opponent holds 0;
									// for example p_flage_no 9 with op_flage_no 0 becomes 1.
									if(op_flage_no == 0)
									{
										p_flage_no = 1;
									}
									else
									{
										p_flage_no = 0;
									}	
								}
							}
							else
							{
								// The opponent is directly above, so the index jumps by two; from
								// 8 with the opponent on 9 the jump would leave the range, so it
								// wraps to 0.
								if(p_flage_no < 8)
								{
									p_flage_no += 2;
								}
								else
								{
									if(op_flage_no == 0)
									{
										p_flage_no = 1;
									}
									else
									{
										p_flage_no = 0;
									}	
								}
							}

							// Saves the index, asks the "flag" object to run resetflage, and
							// starts player_out; Update swaps the texture after that animation
							// ends.
							state_player = click_statess_player.Up;
							PlayerPrefs.SetInt("playerteam",p_flage_no);
							GameObject.Find("flag").SendMessage("resetflage");
							GameObject.Find("selectionmenu/player").animation.Play("player_out");
							Debug.Log(" = " + p_flage_no );
						}
			
			}
			break;
			
			case click_statess.p_down:
			{
						if(state_player == click_statess_player.Default)
						{
							// Downward mirror of the PlayerUp case: stepping below 0 wraps to 9,
							// or to 8 if the opponent holds 9, and an opponent directly below is
							// skipped, so 5 with opponent 4 becomes 3.
							if(op_flage_no != p_flage_no - 1)
							{
								if(p_flage_no > 0)
								{
									p_flage_no -= 1;
								}
								else
								{
									if(op_flage_no == 9)
									{
										p_flage_no = 8;
									}
									else
									{
										p_flage_no = 9;
									}	
								}
							}
							else
							{
								if(p_flage_no > 1)
								{
									p_flage_no -= 2;
								}
								else
								{
									if(op_flage_no == 9)
									{
										p_flage_no = 8;
									}
									else
									{
										p_flage_no = 9;
									}	
								}

							}

							// UpPressed makes Update use the player_outdown and player_indown
							// animation pair.
							state_player = click_statess_player.UpPressed;
							PlayerPrefs.SetInt("playerteam",p_flage_no);
							GameObject.Find("flag").SendMessage("resetflage");
							GameObject.Find("selectionmenu/player").animation.Play("player_outdown");
							Debug.Log(" = " + p_flage_no );
						}
			}
			break;

			case click_statess.OpponentUp:
			{
						Debug.Log("up");
						if(state_oppont == click_statess_oppont.Default)
						{
							// Same stepping rule as PlayerUp with the roles swapped, so the
							// opponent index never lands on the player's.
							if(p_flage_no != op_flage_no + 1)
							{
								if(op_flage_no < 9)
								{
									op_flage_no += 1;
								}
								else
								{
									if(p_flage_no == 0)
									{
										op_flage_no = 1;
									}
									else
									{
										op_flage_no = 0;
									}	
								}
							}
							else
							{
								if(op_flage_no < 8)
								{
									op_flage_no += 2;
								}
								else
								{
									if(p_flage_no == 0)
									{
										op_flage_no = 1;
									}
									else
									{
										op_flage_no = 0;
									}	
								}
							}

							state_oppont = click_statess_oppont.Up;
							PlayerPrefs.SetInt("oppentsteam",op_flage_no);
							GameObject.Find("selectionmenu/opponent").animation.Play("opponent_out");
						}
			
			}
			break;
			
			case click_statess.op_down:
			{
						// Downward opponent step, mirroring the p_down case with the roles
						// swapped.
						if(state_oppont == click_statess_oppont.Default)
						{
							if(p_flage_no != op_flage_no - 1)
							{
								if(op_flage_no > 0)
								{
									op_flage_no -= 1;
								}
								else
								{
									if(p_flage_no == 9)
									{
										op_flage_no = 8;
									}
									else
									{
										op_flage_no = 9;
									}	
								}

							}
							else
							{
								if(op_flage_no > 1)
								{
									op_flage_no -= 2;
								}
								else
								{
									if(p_flage_no == 9)
									{
										op_flage_no = 8;
									}
									else
									{
										op_flage_no = 9;
									}	
								}
							}

							state_oppont = click_statess_oppont.UpPressed;
							PlayerPrefs.SetInt("oppentsteam",op_flage_no);
							GameObject.Find("flag").SendMessage("resetflage");
							GameObject.Find("selectionmenu/opponent").animation.Play("opponent_outdown");
						}
			}
			break;
			
		}
	

	}
	

	/// <summary>
	/// Returns true only when running as an iPhone or Android player.
	/// </summary>
	public bool IsMobile(){
		bool fn=false;
        if(Application.platform == RuntimePlatform.IPhonePlayer)
        {
          	fn=true;
        }
        if(Application.platform == RuntimePlatform.Android)
        {
          	fn=true;
        }	
		return fn;	
	}	
}
