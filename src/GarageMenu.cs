/*
 * Runs a garage screen where the player steps through cars or trailers, sees their stats and
 * prices, buys them with gold, or starts a run with the selected one. OnEnable reloads PlayerData,
 * picks the current car and draws the screen. Arrow clicks and ShowType change the shown index or
 * mode and all end in ShowSelectCar, which redraws the texts, buttons and models. SetCurrentCar
 * writes the selection back into PlayerData flags, and ClickButtonBuy either buys and saves or
 * hands off to MenuController.StartGame. While the screen is enabled, a completed rewarded ad
 * grants gold through GiveReward.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GarageMenu : MonoBehaviour
{
    
    public static GarageMenu _instance;
    
    public Button Earn;
    
    public Text MoneyText;
    public Text CostText;
    public Text EngineText;
    public Text BreaksText;
    public Text TiresText;
    public Text CapacityText;
    public Button BtnGarage;
    public Button BtnUpgrades;
    public Button BtnTrailers;
    public Button LeftButton;
    public Button RightButton;
    public GameObject cheatButton;
    public Image CoinSpriteImage;
    public GameObject CameraGameObject;

    /// <summary>
    /// CarList, SpeedList and KList are indexed in parallel by car index, matching
    /// PlayerData.instance.playerCars.
    /// </summary>
    public List<GameObject> CarList;
    public List<GameObject> TrailerList;
    public List<float> SpeedList;
    public List<float> KList;
    /// <summary>
    /// Holds exactly two labels, so trailer index 0 shows "20T" and 1 shows "50T".
    /// </summary>
    private List<string> CapacityTrailerList = new List<string>() { "20T", "50T" };

    public enum WhatShow
    {
        car,
        trailer
    }

    /// <summary>
    /// Lazily finds the scene's GarageMenu on first access and caches it in _instance.
    /// </summary>
    public static GarageMenu Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<GarageMenu>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Kept across OnEnable calls, so the screen reopens on whichever mode was shown last.
    /// </summary>
    public WhatShow currentShow = WhatShow.car;
    public int numberCar;
    public int countCar;

    public int numberTrailer;
    public int countTrailer;

    /// <summary>
    /// Index of the last owned car or trailer seen; switching modes restores the other list's index
    /// to this value.
    /// </summary>
    public int lastBoughtCar;
    public int lastBoughtTrailer;
    
    private PlayerCar playerCurrentCar;

    private int playerCurrentTrailer;

    private MenuController menu;

    void Start()
    {
        countCar = PlayerData.instance.playerCars.Length;
        menu = FindObjectOfType<MenuController>();
    }

    /// <summary>
    /// Repeats Start's setup so callers can prepare the menu without waiting for Start.
    /// </summary>
    public void Init()
    {
        countCar = PlayerData.instance.playerCars.Length;
        menu = FindObjectOfType<MenuController>();
    }

    void OnEnable()
    {
        PlayerData.instance.LoadData();
        // The cheat button is shown only in development builds.
        cheatButton.SetActive(Debug.isDebugBuild);

        if (CameraGameObject != null)
        { CameraGameObject.SetActive(true); }
        
        countCar = PlayerData.instance.playerCars.Length;
        countTrailer = TrailerList.Count;

        numberCar = PlayerData.currentCar;
        numberTrailer = PlayerData.currentTrailer;
        
        // Replaces the index just read from PlayerData.currentCar with the first car flagged
        // current, if any.
        SetInitialCarNumber();
        // Marks the chosen car as current in PlayerData when it is owned, which also sets
        // lastBoughtCar before ShowType may read it.
        SetCurrentCar(numberCar, WhatShow.car);
        ShowType(currentShow);
        
        // Matched by the unsubscribe in OnDisable, so rewards are only granted while the garage is
        // active.
        MIBEVO_Show.IncentivizedComplited += GiveReward;
    }

    /// <summary>
    /// Adds 15 gold, saves at once, and refreshes the money label without redrawing the rest of the
    /// screen.
    /// </summary>
    private void GiveReward() 
    {
        PlayerData.Gold += 15;
        PlayerData.instance.SaveData();
        MoneyText.text = PlayerData.Gold.ToString();
    }

    void OnDisable()
    {
        MIBEVO_Show.IncentivizedComplited -= GiveReward;
    }

    /// <summary>
    /// Direction 0 steps left and any other value steps right. The index is not clamped here;
    /// ShowSelectCar disables LeftButton at index 0 and RightButton at count minus 1.
    /// </summary>
    public void ClickButtonArrow(int direction)
    {
        if (direction == 0)
        {
            if (currentShow == WhatShow.car)
                numberCar--;
            else
                numberTrailer--;
        }
        else if (currentShow == WhatShow.car)
            numberCar++;
        else
            numberTrailer++;

        // Both checks run whatever the mode, so lastBoughtCar and lastBoughtTrailer only ever
        // point at owned items.
        if (PlayerData.instance.playerCars[numberCar].bought)
            lastBoughtCar = numberCar;
        if (PlayerData.instance.playerTrailers[numberTrailer])
            lastBoughtTrailer = numberTrailer;


        ShowType(currentShow);
    }

    /// <summary>
    /// Integer overload for UI events: 0 shows cars, 1 shows trailers, and any other value does
    /// nothing.
    /// </summary>
    public void ShowType(int _wh)
    {
        switch (_wh)
        {
            case 0:
                ShowType(WhatShow.car);
                break;
            case 1:
                ShowType(WhatShow.trailer);
                break;
        }
    }

    public void ShowType(WhatShow _ws)
    {
        currentShow = _ws;
        if (currentShow == WhatShow.car)
        {
            BtnGarage.gameObject.SetActive(false);
            BtnUpgrades.gameObject.SetActive(true);
            BtnTrailers.gameObject.SetActive(true);
            // Leaving the trailer view drops any unowned trailer being browsed back to the last
            // owned one; the car branch below does the same for cars.
            numberTrailer = lastBoughtTrailer;
        }
        else
        {
            BtnGarage.gameObject.SetActive(true);
            BtnUpgrades.gameObject.SetActive(false);
            BtnTrailers.gameObject.SetActive(false);
            numberCar = lastBoughtCar;
        }
        ShowSelectCar();
    }

    void ShowSelectCar()
    {
        MoneyText.text = PlayerData.Gold.ToString();
        if (currentShow == WhatShow.car)
        {
            PlayerCar _pc = PlayerData.instance.playerCars[numberCar];
            // The arrows are disabled at the ends of the list, e.g. with 3 cars RightButton is off
            // at index 2.
            LeftButton.interactable = !(numberCar <= 0);
            RightButton.interactable = !(numberCar >= (countCar - 1));
            // Runs before the models are switched, so an owned car becomes current as soon as it
            // is shown.
            SetCurrentCar(numberCar,currentShow);
            foreach (var trail in TrailerList)
            {
                trail.SetActive(false);
            }
            foreach (var car in CarList)
            {
                car.SetActive(false);
            }
            CarList[numberCar].SetActive(true);
            
            

            CapacityText.transform.parent.gameObject.SetActive(false);
            EngineText.transform.parent.gameObject.SetActive(true);
            BreaksText.transform.parent.gameObject.SetActive(true);
            TiresText.transform.parent.gameObject.SetActive(true);

            // Engine value is base speed plus two K per upgrade level, e.g. speed 10, K 1.5,
            // engineUpgrade 2 gives 10 + 2 * 1.5 * 2 = 16.
            EngineText.text = (SpeedList[numberCar] + _pc.engineUpgrade * KList[numberCar] * 2).ToString();
            // Brakes and tires scale with level plus one, so with no upgrades they show K itself,
            // e.g. 1.5.
            BreaksText.text = ((_pc.brakeUpgrade + 1) * KList[numberCar]).ToString();
            TiresText.text = ((_pc.steerUpgrade + 1) * KList[numberCar]).ToString();

            // An unowned car shows its price with the coin icon and blocks upgrades; an owned one
            // shows the start label instead.
            if (!_pc.bought)
            {
                CostText.text = _pc.price.ToString();
                BtnUpgrades.interactable = false;
                CoinSpriteImage.enabled = true;
            }
            else
            {
                CostText.text = "GO     ";
                BtnUpgrades.interactable = true;
                CoinSpriteImage.enabled = false;
            }
        }
        else
        {
            LeftButton.interactable = !(numberTrailer <= 0);
            RightButton.interactable = !(numberTrailer >= (countTrailer - 1));
            SetCurrentCar(numberTrailer,currentShow);
            foreach (var car in CarList)
            {
                car.SetActive(false);
            }
            foreach (var trail in TrailerList)
            {
                trail.SetActive(false);
            }
            TrailerList[numberTrailer].SetActive(true);
            
            EngineText.transform.parent.gameObject.SetActive(false);
            BreaksText.transform.parent.gameObject.SetActive(false);
            TiresText.transform.parent.gameObject.SetActive(false);
            CapacityText.transform.parent.gameObject.SetActive(true);
            CapacityText.text = CapacityTrailerList[numberTrailer];
            // Only trailer index 1 can show a price; trailer 0 always shows the start label.
            if (numberTrailer == 1 && !PlayerData.instance.playerTrailers[numberTrailer])
            {
                CostText.text = PlayerData.instance.playerTrailersCost[numberTrailer].ToString();
                CoinSpriteImage.enabled = true;
            }
            else
            {
                CostText.text = "GO     ";
                CoinSpriteImage.enabled = false;
            }
            // Saves on every trailer redraw, persisting any PlayerData.currentTrailer change made
            // by SetCurrentCar above.
            PlayerData.instance.SaveData();
        }
    }

    private void SetInitialCarNumber()
    {
        // -1 means no car is flagged current; the saved PlayerData.currentCar then becomes current
        // as the fallback.
        numberCar = -1;
        // If several cars are flagged current, the lowest index wins.
        for (int i = 0; i < PlayerData.instance.playerCars.Length; i++)
        {
            if (PlayerData.instance.playerCars[i].current)
            {
                numberCar = i;
                break;
            }
        }
        if (numberCar == -1)
        {
            numberCar = PlayerData.currentCar;
            PlayerData.instance.playerCars[numberCar].current = true;
        }
    }

    /// <summary>
    /// For cars, every entry's current flag is rewritten: only the car at number gets true, and
    /// only if owned. For an unowned car all flags become false and PlayerData.currentCar is left
    /// unchanged.
    /// </summary>
    private void SetCurrentCar(int number, WhatShow currentShow)
    {
        if (currentShow == WhatShow.car)
        {
            for (var i = 0; i < PlayerData.instance.playerCars.Length; i++)
            {
                if (i == number && PlayerData.instance.playerCars[i].bought)
                {
                    playerCurrentCar = PlayerData.instance.playerCars[i];
                    lastBoughtCar = i;
                    PlayerData.instance.playerCars[i].current = true;
                    PlayerData.currentCar = i;
                }
                else
                {
                    PlayerData.instance.playerCars[i].current = false;
                }
            }
        }
        else if (currentShow == WhatShow.trailer)
        {
            // The shown trailer is tracked even when unowned, but PlayerData.currentTrailer only
            // changes to an owned one.
            playerCurrentTrailer = number;
            if (PlayerData.instance.playerTrailers[number])
                PlayerData.currentTrailer = playerCurrentTrailer;
        }
    }

    public void ClickButtonBuy()
    {
        if (currentShow == WhatShow.car)
        {
            PlayerCar _pc = PlayerData.instance.playerCars[numberCar];
            if (_pc.bought)
            {
                // Starting a run needs a MenuController in the scene; without one the click does
                // nothing.
                if (menu)
                {
                    PlayerData.Durability = _pc.durability;
                    PlayerData.MaxDurability = _pc.MAXDURABILITY;
                    PlayerData.instance.SaveData();
                    menu.StartGame();
                }
            }
            else if (PlayerData.Gold >= _pc.price)
            {
                _pc.bought = true;
                PlayerData.Gold -= _pc.price;
                _pc.tankVolume = 100f;
                PlayerData.Durability = 100f;
                PlayerData.MaxDurability = 100f;
                PlayerData.instance.SaveData();
                ShowSelectCar();
            }
        }
        else if (currentShow == WhatShow.trailer)
        {
            int trailerPrice = PlayerData.instance.playerTrailersCost[numberTrailer];
            if (PlayerData.instance.playerTrailers[numberTrailer])
            {
                if (menu)
                {
                    playerCurrentTrailer = numberTrailer;
                    PlayerData.currentTrailer = playerCurrentTrailer;
                    PlayerData.instance.SaveData();
                    menu.StartGame();
                }
            }
            else if (PlayerData.Gold >= trailerPrice)
            {
                PlayerData.Gold -= trailerPrice;
                PlayerData.instance.playerTrailers[numberTrailer] = true;
                PlayerData.instance.SaveData();
                // Redraws so the cost text switches to the start label for the newly owned
                // trailer.
                ShowSelectCar();
            }
        }
    }

    public void ClickButtonCheat()
    {
        // Neither saves nor refreshes the money label; the new total appears at the next redraw.
        PlayerData.Gold += 10000;
    }
    void Update()
    {
        // Polled every frame so the Earn button follows rewarded ad availability.
        Earn.interactable = MIBEVO_Show.IncentivizedAvailable;
        
    }
    
    public void EarnButton() 
    {
        // The reward arrives later through the IncentivizedComplited event handled by GiveReward.
        MIBEVO_Show.Instance.ShowIncentivized();
    }
    
}
