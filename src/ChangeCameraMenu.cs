using UnityEngine;

public class ChangeCameraMenu : MenuButton
{
    public int id;

    //если нажатие на кнопку закрывает текущее меню - кнопка обзразет ГУЙ менюхи к предыдущему
    public bool back;

    public CameraMenuParametrs menu;

    public bool resetCarCustomize; //сбрасывать ли кастомизацию машины при уходе из текущего меню?
    public bool FireAds;
    // Use this for initialization
    void Awake()
    {
        // Awake copies the id from the linked menu, so whenever menu is set, the id typed in the
        // inspector is overwritten.
        if (menu)
        {
            id = menu.id;
        }
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public override void OnTouch()
    {
        // An open extra notification is hidden and the main menu reactivated before any back or
        // change step below.
        if (!SingletonBehaviour<ExtraNotification>.Instance.hide)
        {
            SingletonBehaviour<ExtraNotification>.Instance.Hide();
            MainMenuManager.instance.MainMenu.gameObject.SetActive(true);
        }

        if (back)
        {
            MainMenuManager.instance.Back();

            // The interstitial is shown only while the not-consumed flag is set. This happens on
            // going back and on arriving at the main menu.
            if (ShowAdvertManager.showInterestitalInMainMenuNotConsumed)
            {
                ShowAdvertManager.ShowInterestitial(true);
            }
        }
        else
        {
            MainMenuManager.instance.ChangeMenu(id);

            if (menu == MainMenuManager.instance.Garage)
            {
                AchievementsManager.GarageVisited.Achieve();
            }
            else if (menu == MainMenuManager.instance.Store)
            {
                AchievementsManager.ShopVisited.Achieve();
            }
            //если перешли на гланое меню через Menu - показываем моуголвое окно
            else if (menu == MainMenuManager.instance.MainMenu)
            {
                if (ShowAdvertManager.showInterestitalInMainMenuNotConsumed)
                {
                    ShowAdvertManager.ShowInterestitial(true);
                }
            }
        }

        // Runs after the menu change. It reloads the cars container when this button is marked to
        // reset customization.
        if (resetCarCustomize)
        {
            SingletonBehaviour<CarsContainer>.Instance.Load();
        }
    }
}
