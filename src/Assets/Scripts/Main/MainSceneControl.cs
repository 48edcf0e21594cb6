/*
 * Serves as the main scene's singleton UI factory. Awake publishes the instance and attaches a
 * TUTU.ResourcesMgr loader, and Start preloads the equipment canvas and asks HttpUtility for the
 * server time. On the first call, each public Instantiate method creates its panel through
 * InstantiatePrefab and caches it in a private field. Later calls return that same object, so
 * callers show or hide it instead of creating it again. The load callbacks fill those same fields,
 * so the matching Instantiate method reuses a preloaded panel. OnDestroy clears the static
 * instance and its references.
 */
using UnityEngine;
public class MainSceneControl : MonoBehaviour
{

    public Camera MainCamera;
    public string ShopPrefab;
    public string MissionPrefab;
    public string RankPrefab;
    public string ItemPrefab;
    public string EquipPrefab;
    public string WeaponPrefab;
    public string RolePrefab;
    public string LevelPrefab;

    public string ActivityPrefab;
    private GameObject shopUI;
    private GameObject missionUI;
    private GameObject rankUI;
    private GameObject itemUI;
    private GameObject equipUI;
    private GameObject weaponUI;
    private GameObject roleUI;
    private GameObject levelUI;
    private GameObject ActivityCanvasUI;
    public string TurnPrefab;
    private GameObject TurnCanvasUI;
    public string GoldenPrefab;
    private GameObject GoldenCanvasUI;
    public string HonorShopPrefab;
    private GameObject honorShopUI;

    public string PVP_Prefab;
    private GameObject PVP_CanvasUI;
    public string PVE_Prefab;
    public string PUNG_Prefab;
    public string BasePrefab;
    private GameObject baseUI;
    private GameObject DroneCanvasUI;
    public string DronePrefab;
    private GameObject TurnActCanvasUI;
    public string TurnActPrefab;
    private GameObject PVECanvasUI;
    private GameObject PUNGCanvasUI;
    private GameObject PveAllCanvasUI;
    private GameObject BossCLGCanvasUI;
    public string AdventurePrefab;
    private GameObject adventureUI;
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it is null before Awake runs and after this object
    /// is destroyed.
    /// </summary>
    public static MainSceneControl Instance;
    private TUTU.ResourcesMgr m_load;
    void OnDestroy()
    {
        // Clears the instance's camera, prefab names and activity canvas, then the static itself,
        // so Instance reads null once this object is gone.
        Instance.MainCamera = null;
        Instance.ShopPrefab = null;
        Instance.MissionPrefab = null;
        Instance.RankPrefab = null;
        Instance.ItemPrefab = null;
        Instance.EquipPrefab = null;
        Instance.WeaponPrefab = null;
        Instance.RolePrefab = null;
        Instance.LevelPrefab = null;
        Instance.ActivityCanvasUI = null;
        Instance.PVP_Prefab = null;
        Instance.BasePrefab = null;
        Instance = null;
    }
    void Awake()
    {
        Instance = this;//将当前类赋给实例属性
        // Added here so Start's preload has a loader; the preload methods add another one if this
        // one is null.
        m_load = gameObject.AddComponent<TUTU.ResourcesMgr>();

    }
    // Use this for initialization
    void Start()
    {
        LoadEquipCanvasUI();
        // The callback runs whether or not a time value comes back.
        HttpUtility.Instance.HttpRequestTime(2, false, false, OnRquestTime);
    }

    void OnRquestTime(object obj)
    {
        // A null reply clears the stored server address list, and the loading screen is closed in
        // both cases.
        if (null == obj)
        {
            ServerAdress.AllAddress = string.Empty;
        }
        SdkManager.GetInstance().closeGameLoading();
    }

    void LoadEquipCanvasUI()
    {
        if (m_load == null)
        {
            m_load = gameObject.AddComponent<TUTU.ResourcesMgr>();
        }
        // The load is skipped if the equipment canvas already exists, so repeated calls don't
        // create duplicates.
        if (equipUI == null)
        {
            m_load.LoadSyn("PreLoadUI/NewEquipCanvas", LoadEquipCanvassuccess);
        }
    }

    void LoadEquipCanvassuccess(object _target)
    {
        // Storing the canvas in equipUI makes InstantiateEquip return this preloaded canvas
        // instead of loading EquipPrefab; MainFunc.m_equipMenu refers to the same object.
        equipUI = Instantiate(_target as GameObject) as GameObject;
        MainFunc.m_equipMenu = equipUI;
        Canvas _canvas = equipUI.GetComponent<Canvas>();
        _canvas.worldCamera = MainCamera;
        // The canvas stays inactive until it is shown, and PLAYERDATACHANGE is sent only after the
        // menu exists.
        equipUI.SetActive(false);
        vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
    }

    void LoadActivityCanvasUI()
    {
        if (m_load == null)
        {
            m_load = gameObject.AddComponent<TUTU.ResourcesMgr>();
        }
        if (ActivityCanvasUI == null)
        {
            m_load.LoadSyn("mainUI/ActivityCanvas", LoadActivityCanvasUIsuccess);
        }
    }
    void LoadActivityCanvasUIsuccess(object _target)
    {
        // Unlike the equipment canvas, this one gets no world camera; InstantiateActivity returns
        // this inactive instance if it exists.
        ActivityCanvasUI = Instantiate(_target as GameObject) as GameObject;
        ActivityCanvasUI.SetActive(false);
    }
    public GameObject InstantiateActivity()
    {
        ShowShieldPanel(1.0f);
        // Unity's null check is also true for a destroyed object, so a panel destroyed elsewhere
        // is rebuilt on the next call.
        if (ActivityCanvasUI == null)
        {
            ActivityCanvasUI = InstantiatePrefab(ActivityPrefab);
        }
        return ActivityCanvasUI;
    }

    public GameObject InstantiateShop()
    {
        ShowShieldPanel(1.0f);
        if (shopUI == null)
        {
            shopUI = InstantiatePrefab(ShopPrefab);
        }
        return shopUI;
    }

    public GameObject InstantiateHonorShop()
    {
        ShowShieldPanel(1.0f);
        if (honorShopUI == null)
        {
            honorShopUI = InstantiatePrefab(HonorShopPrefab);
        }
        return honorShopUI;
    }

    public GameObject InstantiateMission()
    {
        ShowShieldPanel(1.0f);
        if (missionUI == null)
        {
            missionUI = InstantiatePrefab(MissionPrefab);
        }
        return missionUI;
    }

    public GameObject InstantiateRank()
    {
        ShowShieldPanel(1.0f);
        if (rankUI == null)
        {
            rankUI = InstantiatePrefab(RankPrefab);
        }
        return rankUI;
    }

    public GameObject InstantiateItem()
    {
        ShowShieldPanel(1.0f);
        if (itemUI == null)
        {
            itemUI = InstantiatePrefab(ItemPrefab);
        }
        return itemUI;
    }

    public GameObject InstantiateEquip()
    {
        ShowShieldPanel(1.0f);
        if (equipUI == null)
        {
            equipUI = InstantiatePrefab(EquipPrefab);
        }
        return equipUI;
    }

    public GameObject InstantiateWeapon()
    {
        ShowShieldPanel(1.0f);
        if (weaponUI == null)
        {
            weaponUI = InstantiatePrefab(WeaponPrefab);
        }
        return weaponUI;
    }

    public GameObject InstantiateRole()
    {
        ShowShieldPanel(1.0f);
        if (roleUI == null)
        {
            roleUI = InstantiatePrefab(RolePrefab);
        }
        return roleUI;
    }

    public GameObject InstantiateLevel()
    {
        ShowShieldPanel(1.0f);
        if (levelUI == null)
        {
            levelUI = InstantiatePrefab(LevelPrefab);
            // Activated only when first created; later calls return the cached panel in whatever
            // state it was left.
            levelUI.SetActive(true);
        }
        return levelUI;
    }

    public GameObject InstantiateAdventure()
    {
        ShowShieldPanel(1.0f);
        if (adventureUI == null)
        {
            adventureUI = InstantiatePrefab(AdventurePrefab);
            adventureUI.SetActive(true);
        }
        return adventureUI;
    }

    public GameObject InstantiateTurn()
    {
        ShowShieldPanel(1.0f);
        if (TurnCanvasUI == null)
        {
            TurnCanvasUI = InstantiatePrefab(TurnPrefab);
            // Created inactive, so the caller must activate it; later calls don't change its
            // active state.
            TurnCanvasUI.SetActive(false);
        }
        return TurnCanvasUI;
    }

    public GameObject InstantiateTurnAct()
    {
        ShowShieldPanel(1.0f);
        if (TurnActCanvasUI == null)
        {
            TurnActCanvasUI = InstantiatePrefab(TurnActPrefab);
            TurnActCanvasUI.SetActive(false);
        }

        return TurnActCanvasUI;
    }

    public GameObject InstantiateGolden()
    {
        ShowShieldPanel(1.0f);
        if (GoldenCanvasUI == null)
        {
            GoldenCanvasUI = InstantiatePrefab(GoldenPrefab);
            // The scale is reset to one only on first creation, before the panel is shown.
            GoldenCanvasUI.transform.localScale = Vector3.one;
            GoldenCanvasUI.SetActive(true);
        }
        return GoldenCanvasUI;
    }

    public GameObject InstantiatePVP()
    {
        ShowShieldPanel(1.0f);
        if (PVP_CanvasUI == null)
        {
            PVP_CanvasUI = InstantiatePrefab(PVP_Prefab);
        }
        return PVP_CanvasUI;
    }

    public GameObject InstantiateBase()
    {
        ShowShieldPanel(1.0f);
        if (baseUI == null)
        {
            baseUI = InstantiatePrefab(BasePrefab);
        }
        return baseUI;

    }

    public GameObject InstantiateDrone()
    {
        ShowShieldPanel(1.0f);
        if (DroneCanvasUI == null)
        {
            DroneCanvasUI = InstantiatePrefab(DronePrefab);
            DroneCanvasUI.SetActive(false);
        }

        return DroneCanvasUI;
    }

    public GameObject InstantiatePveAll()
    {
        ShowShieldPanel(1.0f);
        if (PveAllCanvasUI == null)
        {
            // The prefab name is fixed here instead of coming from an inspector field, so the
            // Resources path is always PreLoadUI/PveAllCanvas.
            PveAllCanvasUI = InstantiatePrefab("PveAllCanvas");
        }

        return PveAllCanvasUI;
    }
    GameObject InstantiatePrefab(string prefab)
    {
        // A null name returns null without loading anything. For example, a name such as Shop is
        // formatted into the Resources path PreLoadUI/Shop.
        if (prefab != null)
        {
            GameObject go = Instantiate(Resources.Load(string.Format("PreLoadUI/{0}", prefab))) as GameObject;
            Canvas _canvas = go.GetComponent<Canvas>();
            // A panel without a Canvas is returned as it is; otherwise its canvas gets MainCamera
            // as its world camera so it renders with the scene camera.
            if (_canvas == null)
            {
                return go;
            }
            _canvas.worldCamera = MainCamera;
            return go;
        }
        return null;
    }
    public void ShowShieldPanel(float time)
    {
    }
    public void DisableShieldPanel()
    {
    }
    public GameObject InstantiatePVE()
    {
        ShowShieldPanel(1.0f);
        if (PVECanvasUI == null)
        {
            PVECanvasUI = InstantiatePrefab(PVE_Prefab);
        }
        return PVECanvasUI;
    }
    public GameObject InstantiatePUNG()
    {
        ShowShieldPanel(1.0f);
        if (PUNGCanvasUI == null)
        {
            PUNGCanvasUI = InstantiatePrefab(PUNG_Prefab);
        }

        return PUNGCanvasUI;
    }
    public GameObject InstantiateBossCLG()
    {
        ShowShieldPanel(1.0f);
        if (BossCLGCanvasUI == null)
        {
            // As with PveAllCanvas, the name is fixed, so the path is PreLoadUI/BossCLGCanvas.
            BossCLGCanvasUI = InstantiatePrefab("BossCLGCanvas");
        }
        return BossCLGCanvasUI;
    }
}
