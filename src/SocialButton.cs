/*
 * Social action button that drives four visual states: loading, failed (red button), reset (white
 * button) and success. OnTouch shows the loading state and hands OnResult to the
 * FacebookController call for the button's type, and the result switches to success or failure.
 * Success pays 100 cash for every type except LogIn and records the social achievements. LogIn
 * passes no callback, so its visuals are restored only by Reset, which OnEnable calls. SuccessGFX
 * is optional, while the other three objects are used without null checks.
 */
using UnityEngine;

public class SocialButton : MenuButton
{
    public GameObject LoadGFX;
    public GameObject ButtonGFX;
    public GameObject SuccessGFX;
    public GameObject InfoGFX;
    public enum SocialButtonType { LikePage, ShareScore, LogIn, ShareApp}
    public SocialButtonType type;

    void Load()
    {
        ButtonGFX.SetActive(false);
        LoadGFX.SetActive(true);
        if(SuccessGFX != null)
            SuccessGFX.SetActive(false);
        InfoGFX.SetActive(true);
    }

    void Faild()
    {
        // The red tint marks the failure; Reset restores white.
        Stuff.MaterialUtilities.MainColor(ButtonGFX, new Color(1, 0, 0));
        ButtonGFX.SetActive(true);
        LoadGFX.SetActive(false);
        if (SuccessGFX != null)
            SuccessGFX.SetActive(false);
        InfoGFX.SetActive(false);
    }

    public void Reset()
    {
        Stuff.MaterialUtilities.MainColor(ButtonGFX, Color.white);
        ButtonGFX.SetActive(true);
        LoadGFX.SetActive(false);
        if (SuccessGFX != null)
            SuccessGFX.SetActive(false);
        InfoGFX.SetActive(true);
    }

    void OnSucces()
    {
        // Login success pays nothing; every other type earns 100 cash on each success, so repeated
        // shares pay repeatedly.
        if (type != SocialButtonType.LogIn)
            Score.cash += 100;

        if (SuccessGFX)
            SuccessGFX.SetActive(true);

        ButtonGFX.SetActive(false);
        LoadGFX.SetActive(false);
        InfoGFX.SetActive(false);
        if (type == SocialButtonType.LikePage)
            GameSettings.FACEBOOK_LIKED = true;

        if (type == SocialButtonType.ShareScore)
            AchievementsManager.ShareScore.Achieve();

        AchievementsManager.Social.Achieve();
    }

    void OnResult(bool success)
    {
        if (success)
            OnSucces();
        else
            Faild();
    }

	void OnEnable () 
    {
        // LikePage buttons deactivate themselves whenever enabled, so they never show.
        if (type == SocialButtonType.LikePage)
        {
            gameObject.SetActive(false);
            return;
        }
        else if(type == SocialButtonType.ShareScore)
        {
        }
        else if (type == SocialButtonType.LogIn)
        {
        }
        Reset();
	}

    public override void OnTouch()
    {
        Load();

        if (type == SocialButtonType.LikePage)
        {
            SingletonBehaviour<FacebookController>.Instance.LikeFanPage(OnResult);
        }
        else if (type == SocialButtonType.ShareScore)
        {
            // For these types the loading and info visuals are hidden right after Load, leaving
            // nothing visible until the result arrives.
            LoadGFX.SetActive(false);
            InfoGFX.SetActive(false);
            SingletonBehaviour<FacebookController>.Instance.PostScore(OnResult);
        }
        else if (type == SocialButtonType.ShareApp)
        {
            LoadGFX.SetActive(false);
            InfoGFX.SetActive(false);
            SingletonBehaviour<FacebookController>.Instance.ShareApplication(OnResult);
        }
        else if (type == SocialButtonType.LogIn)
        {
            LoadGFX.SetActive(false);
            InfoGFX.SetActive(false);
            SingletonBehaviour<FacebookController>.Instance.LogIn();
        }
    }
}
