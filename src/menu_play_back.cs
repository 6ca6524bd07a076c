/*
 * Menu button whose BtnType picks one action: loading scene index 1, opening a store page, closing
 * the settings window, or loading the "selectyourteam" scene. Touches are polled in Update, while
 * the mouse handlers do nothing on iPhone or Android; level_tex2d[1] is the pressed image and
 * level_tex2d[0] the normal one.
 */
using UnityEngine;

[System.Serializable]
public class menu_play_back : MonoBehaviour {

	public MenuButton BtnType = MenuButton.Play;
	public GUITexture level_guitexture;
	public Texture2D[] level_tex2d;
	public AudioClip click_BtnSound;
	public GameObject loading;
	public GameObject Setting_window;

	public void Start()
	{
		
	}

	public void btn_sound(){
		if (PlayerPrefs.GetInt("sound") == 1){
			audio.PlayOneShot(click_BtnSound);
		}
	}

	public void Update()
	{
		if(Input.touchCount > 0)
		{
		    for(int t = 0 ; t < Input.touches.Length; t++)
		    {
				// A touch that begins on the button shows the pressed image; a touch ending
				// anywhere restores the normal image, and fires action_up only if it ends over the
				// button.
				if(Input.touches[t].phase == TouchPhase.Began && level_guitexture.HitTest(Input.touches[t].position))
				{
					level_guitexture.texture = level_tex2d[1];
					btn_sound();	
				}
				if(Input.touches[t].phase == TouchPhase.Ended)
				{
					if(level_guitexture.HitTest(Input.touches[t].position))
					{
						action_up();	
					}
					level_guitexture.texture = level_tex2d[0];
				}
			}
		}
		// The Android back key closes the settings window and clears the static child-window flag,
		// as the Setting_back case does.
		if(Input.GetKeyUp(KeyCode.Escape) && Application.platform == RuntimePlatform.Android)
		{
			mainmenu.is_child_window_show = false;
		    Setting_window.active = false;
		}

	}

	public void OnMouseEnter()
	{
		if(IsMobile()==false)
	    {
	    	btn_sound();
	 	  	level_guitexture.texture = level_tex2d[1];
	    }
    }
	
	public void OnMouseExit()
	{
		if(IsMobile()==false)
	    {
	 	  	level_guitexture.texture = level_tex2d[0];
	 	}
    }
	
	public void OnMouseUp()
	{
		if(IsMobile()==false)
	    {
			action_up();
		}  
	}

	public void action_up()
	{
		switch(BtnType)
		{
			case MenuButton.Play:
			{
				// Shows the loading object before scene index 1 is loaded.
				loading.active = true;
				Application.LoadLevel(1);
			}
			break;
			
			case MenuButton.Adsfree:
			{
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.football.adsfree&hl=en");
			}
			break;
			
			case MenuButton.Setting_back:
			{
				mainmenu.is_child_window_show = false;
			    Setting_window.active = false;
			}
			break;
			
			case MenuButton.Back:
			{
				loading.active = false;
			    mainmenu.is_child_window_show = false;
			    Application.LoadLevel("selectyourteam");
			}
			break;
		}

	}
		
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
