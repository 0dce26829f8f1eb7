using System.Collections.Generic;
using UnityEngine;
using System.Collections;

using GoogleMobileAds.Api;
using Facebook.MiniJSON;

public class Scene : MonoBehaviour {

    private InterstitialAd m_InterstitialAd;
    private BannerView m_BannerView;
    private bool m_isFaceBookInit = false;
    private bool  m_isSceenshot = false;    
    private float m_Tick = 0.5f;

    // Billing Status
    public static bool m_isBillingInit = false;
    public static string m_BillingMsg = string.Empty;

    // Billing Inventory
    public static OnePF.Inventory m_Inventory = null;

    // Sound
    public static SoundBGM    m_BGMObj = null;
    public static SoundEffect m_SoundEffectObj1 = null;
    public static SoundEffect m_SoundEffectObj2 = null;
    
    public static GameObject m_SceneObj = null;
    public static Scene      m_Scene  = null;
    public static ObjectManager m_ObjectManager = null;
    
    // Play Window
    public static UIPlayBase m_PlayWnd = null;
    
    // Main Window
    public static UIMain    m_MainWnd = null;
    
    // MoneyBar Window
    public static NWindow m_MoneyBarWnd = null;
    
    // Stage Type 
    public static eStageType m_StageType = eStageType.Normal_Stage;

    // Stage Window    
    public static bool m_StageLoading = false;
    public static UIStage   m_StageWnd = null;

    public static eFlowState m_Flow = eFlowState.None;
    
    // Billing CallBack Function
    public static string m_BillingResultCbFunc = string.Empty;
    public static GameObject m_BillingResultCbObj = null;    
    
    private AdRequest CreateAdRequest() {        
        if (Env.m_Develop) {
            return new AdRequest.Builder()
                .AddTestDevice("SIMULATOR")
                .AddTestDevice("YOUR_TEST_DEVICE_ID")
                .Build();
        } else {
            return new AdRequest.Builder().Build();
        }
    }

    #region ADBANNER
    #region InterstitialAD
    
    public static void RequestInterstitial() {

        if (PlayerInfo.m_isRemoveAd) return;
        
        if (m_Scene != null) m_Scene.OnRequestInterstitial();   
    }

    public static void ShowInterstitial() {
        
        if (PlayerInfo.m_isRemoveAd) return;

        if (m_Scene != null) m_Scene.OnShowInterstitial();
    }
    
    private void OnRequestInterstitial() {

#if UNITY_ANDROID
        string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
#elif UNITY_IPHONE
        string adUnitId = "INSERT_AD_UNIT_ID_HERE";
#else
        string adUnitId = "unexpected_platform";
#endif
        
        if (m_InterstitialAd == null) {

            m_InterstitialAd = new InterstitialAd(adUnitId);
            
            m_InterstitialAd.AdLoaded += OnHandleInterstitialLoaded;           
            m_InterstitialAd.AdFailedToLoad += OnHandleInterstitialFailedToLoad;
            m_InterstitialAd.AdOpened += OnHandleInterstitialOpened;
            m_InterstitialAd.AdClosing += OnHandleInterstitialClosing;
            m_InterstitialAd.AdClosed += OnHandleInterstitialClosed;
            m_InterstitialAd.AdLeftApplication += OnHandleInterstitialLeftApplication;
        }     
        
        // Create an empty ad request.
        AdRequest request = CreateAdRequest();        
        
        // Load the interstitial with the request.
        m_InterstitialAd.LoadAd(request);        
    }
        
    private void OnShowInterstitial() {

        StartCoroutine(EnumeratorShowInterstitial());

    }

    // Start Coroutine 
    private IEnumerator EnumeratorShowInterstitial() {
        // insert wait time
        yield return new WaitForSeconds(0.6f);

        if (m_InterstitialAd.IsLoaded()) {
            m_InterstitialAd.Show();
        }
        else {
            Util.Log("Interstitial is not ready yet.");
        }

    }
    
    #region InterstitialAD Event Handle
    
    public void OnHandleInterstitialLoaded(object sender, System.EventArgs args) {
        Util.Log("OnHandleInterstitialLoaded event received.");
    }

    public void OnHandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
        Util.Log(
            "OnHandleInterstitialFailedToLoad event received with message: {0}",args.Message);
    }

    public void OnHandleInterstitialOpened(object sender, System.EventArgs args) {
        Util.Log("OnHandleInterstitialOpened event received");        
    }

    void OnHandleInterstitialClosing(object sender, System.EventArgs args) {
        Util.Log("OnHandleInterstitialClosing event received");
    }

    public void OnHandleInterstitialClosed(object sender, System.EventArgs args) {
        Util.Log("OnHandleInterstitialClosed event received");
        m_Scene.OnRequestInterstitial();
    }

    public void OnHandleInterstitialLeftApplication(object sender, System.EventArgs args) {
        Util.Log("HandleInterstitialLeftApplication event received");
    }
    
    #endregion
    
    #endregion

    #region BannerAD

    public static void RequestBanner(bool isBannerShow) {
        
        if (PlayerInfo.m_isRemoveAd) return;
        
        if (m_Scene != null) m_Scene.OnRequestBanner(isBannerShow);                
    }
    
    public static void ShowBanner() {
        
        if (PlayerInfo.m_isRemoveAd) return;
        
        if (m_Scene != null && m_Scene.m_BannerView != null) { 
            m_Scene.m_BannerView.Show();
        }
    }
    
    public static void HideBanner() {
        if (m_Scene != null && m_Scene.m_BannerView != null) {
           m_Scene.m_BannerView.Hide();
        }
    }

    private void OnRequestBanner(bool isBannerShow) {

#if UNITY_ANDROID
        string adUnitId = "YOUR_BANNER_AD_UNIT_ID";
#elif UNITY_IPHONE
        string adUnitId = "INSERT_AD_UNIT_ID_HERE";
#else
        string adUnitId = "unexpected_platform";
#endif
        if (m_BannerView == null) {
            m_BannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);
            m_BannerView.AdLoaded += OnHandleAdLoaded;
            m_BannerView.AdFailedToLoad += OnHandleAdFailedToLoad;
            m_BannerView.AdOpened += OnHandleAdOpened;
            m_BannerView.AdClosing += OnHandleAdClosing;
            m_BannerView.AdClosed += OnHandleAdClosed;
            m_BannerView.AdLeftApplication += OnHandleAdLeftApplication;
        } 

        AdRequest request = CreateAdRequest();
        
        m_BannerView.LoadAd(request);
        
        if(isBannerShow == false) {            
            m_BannerView.Hide();
        }        
    }
    
    #region BannerAd Event Handle
    
    public void OnHandleAdLoaded(object sender, System.EventArgs args) {
        Util.Log("HandleAdLoaded event received.");
    }
    
    public void OnHandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
        Util.Log("HandleFailedToReceiveAd event received with message:{0}",
                                      args.Message);
    }
    
    public void OnHandleAdOpened(object sender, System.EventArgs args) {
        Util.Log("HandleAdOpened event received");
    }
    
    public void OnHandleAdClosing(object sender, System.EventArgs args) {
        Util.Log("HandleAdClosing event received");
    }
    
    public void OnHandleAdClosed(object sender, System.EventArgs args) {
        Util.Log("HandleAdClosed event received");
    }

    public void OnHandleAdLeftApplication(object sender, System.EventArgs args) {
        Util.Log("HandleAdLeftApplication event received");
    }
    
    #endregion

    #endregion
    #endregion // ADBANNER
    
    #region FaceBook
    
    //------------------------------------------------------------ Facebook
    
    private void FBInit() {
        
        if (m_isFaceBookInit == false) {
             FB.Init(OnInitComplete, OnHideUnity);
        }
        
    }
    

    private void OnInitComplete() {
        Util.Log("FB.Init completed: Is user logged in? {0}", FB.IsLoggedIn);
        m_isFaceBookInit = true;
    }

    private void OnHideUnity(bool isGameShown) {
        Util.Log("Is game showing? {0}", isGameShown);
        
    }
    

    private void FBLogin() {
        
        if (FB.IsLoggedIn == false) {
            FB.Login("email,publish_actions", LoginCallback);
        }

    }

    private void LoginCallback(FBResult result) {
        if (result.Error != null)
            Util.Log("Error Response:\n{0}",result.Error);
        else if (!FB.IsLoggedIn) {
            Util.Log("Login cancelled by Player");
        }
        else {
            
            Util.Log("Login was successful!");
        }
    }

    private void FBLogout() {
        FB.Logout();
    }

    
    public static void OnFacebookFeed() {
        if(m_Scene != null) m_Scene.FBFeed();        
    }

    private void LogCallback(FBResult response) {
        Util.Log(response.Text);
    }
    
    private void FBFeed() {

        if (FB.IsLoggedIn) {

            string sText = Locale.Text(71);

            FB.Feed(
                link: sText,
                linkName: Locale.Text(70),
                linkCaption: Locale.Text(72),
                linkDescription: Locale.Text(73),
                picture: Locale.Text(74),
                callback: LogCallback
                );
        } else {
            FBLogin();
        }
    }
    

    public static void FBUploadScreenshot() {
        m_Scene.UploadScreenshot();
    }
    
    public static void FBUploadTitleImage() {
        m_Scene.UploadTitleImage();
    }
    
    public void UploadScreenshot() {
        if (FB.IsLoggedIn) {
            StartCoroutine(EnumeratorUploadScreenshot());
        }
        else {
            FBLogin();            
        }        
    }
    

    private IEnumerator EnumeratorUploadScreenshot() {        

        yield return new WaitForEndOfFrame();
      
        var width = Screen.width;
        var height = Screen.height;
        var tex = new Texture2D(width, height, TextureFormat.RGB24, false);        
        // Read screen contents into the texture
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        tex.Apply();
        byte[] screenshot = tex.EncodeToPNG();
        Destroy(tex);

        var wwwForm = new WWWForm();
        wwwForm.AddBinaryData("image", screenshot, "hellopuppy.png");
        wwwForm.AddField("message", Locale.Text(75));
        
        FB.API("me/photos", Facebook.HttpMethod.POST, UploadCallback, wwwForm);
    }
    

  public void UploadTitleImage() {

        if (FB.IsLoggedIn) {
            StartCoroutine(EnumeratorUploadTitleImage());
        }
        else {
            FBLogin();
        }
    }
    
    private IEnumerator EnumeratorUploadTitleImage() {
        
        yield return new WaitForEndOfFrame();

        Texture2D tex = Resources.Load("FBImg/Title_Character") as Texture2D;
        byte[] texBytes = tex.EncodeToPNG();
        var wwwForm = new WWWForm();
        wwwForm.AddBinaryData("image", texBytes, "hellopuppy.png");
        wwwForm.AddField("message", Locale.Text(75));

        FB.API("me/photos", Facebook.HttpMethod.POST, UploadCallback, wwwForm);
    }
    

    void UploadCallback(FBResult result) {
        if (!string.IsNullOrEmpty(result.Error)) {
            Util.Log("Error Response: {0}", result.Error);
        }
        else {
            Util.Log("Success Response: {0}", result.Text);
        }
    }
    
    #endregion 
    
    #region Billing
    
    // In-App Billing
    //------------------------------------------------------------ Billing
    public void EnableBillingEvent() {
        OpenIABEventManager.billingSupportedEvent += OnBillingSupportedEvent;
        OpenIABEventManager.billingNotSupportedEvent += OnBillingNotSupportedEvent;
        OpenIABEventManager.queryInventorySucceededEvent += OnQueryInventorySucceededEvent;
        OpenIABEventManager.queryInventoryFailedEvent += OnQueryInventoryFailedEvent;
        OpenIABEventManager.purchaseSucceededEvent += OnPurchaseSucceededEvent;
        OpenIABEventManager.purchaseFailedEvent += OnPurchaseFailedEvent;
        OpenIABEventManager.consumePurchaseSucceededEvent += OnConsumePurchaseSucceededEvent;
        OpenIABEventManager.consumePurchaseFailedEvent += OnConsumePurchaseFailedEvent;
    }
    
    public void DiableBillingEvent() {
        OpenIABEventManager.billingSupportedEvent -= OnBillingSupportedEvent;
        OpenIABEventManager.billingNotSupportedEvent -= OnBillingNotSupportedEvent;
        OpenIABEventManager.queryInventorySucceededEvent -= OnQueryInventorySucceededEvent;
        OpenIABEventManager.queryInventoryFailedEvent -= OnQueryInventoryFailedEvent;
        OpenIABEventManager.purchaseSucceededEvent -= OnPurchaseSucceededEvent;
        OpenIABEventManager.purchaseFailedEvent -= OnPurchaseFailedEvent;
        OpenIABEventManager.consumePurchaseSucceededEvent -= OnConsumePurchaseSucceededEvent;
        OpenIABEventManager.consumePurchaseFailedEvent -= OnConsumePurchaseFailedEvent;
    }
    
    public static void InitializeIAB() {
        m_Scene.EnableBillingEvent();
        
        // in-app billing Product SKU registry
        OnePF.OpenIAB.mapSku(SKU.ChargeFullTime, OnePF.OpenIAB_Android.STORE_GOOGLE, "charge_full_time");
        
        OnePF.OpenIAB.mapSku(SKU.ChargeFullStamina, OnePF.OpenIAB_Android.STORE_GOOGLE, "charge_full_stamina");
        
        OnePF.OpenIAB.mapSku(SKU.ChargeKeys210, OnePF.OpenIAB_Android.STORE_GOOGLE, "charge_key_210");
        
        OnePF.OpenIAB.mapSku(SKU.ChargeKeys450AndGold, OnePF.OpenIAB_Android.STORE_GOOGLE, "charge_key450_gold");
        
        OnePF.OpenIAB.mapSku(SKU.ChargeKeys1500AndGold, OnePF.OpenIAB_Android.STORE_GOOGLE, "charge_key1500_gold");
        
        OnePF.OpenIAB.mapSku(SKU.ChargeRefreshItem, OnePF.OpenIAB_Android.STORE_GOOGLE, "charge_refresh_item");

        string base64EncodedPublicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
        
        OnePF.Options options = new OnePF.Options();
        options.checkInventory = false;
        options.verifyMode = OnePF.OptionsVerifyMode.VERIFY_EVERYTHING;
        options.storeKeys = new Dictionary<string, string>
        {
            { OnePF.OpenIAB_Android.STORE_GOOGLE, base64EncodedPublicKey },
        };
        options.storeSearchStrategy = OnePF.SearchStrategy.INSTALLER_THEN_BEST_FIT;

        OnePF.OpenIAB.init( options );
    }
    
    public static void QueryInventory() {
        OnePF.OpenIAB.queryInventory( new string[] {
            SKU.ChargeFullStamina,
            SKU.ChargeFullTime,
            SKU.ChargeKeys1500AndGold,
            SKU.ChargeKeys210,
            SKU.ChargeKeys450AndGold,
        });
    }
    
    public static void PurchaseProduct(string Sku, GameObject CBObj, string CBFunc) {
        if (m_isBillingInit == false) return;
        
        m_BillingResultCbObj = CBObj;
        m_BillingResultCbFunc = CBFunc;
        
        OnePF.OpenIAB.purchaseProduct(Sku, string.Empty);
        
    }
    
    public static void ConsumePurchase(string Sku, GameObject CBObj, string CBFunc) {
        if (m_isBillingInit == false) return;
        
        m_BillingResultCbObj = CBObj;
        m_BillingResultCbFunc = CBFunc;
        
        if (m_Inventory != null && m_Inventory.HasPurchase(Sku)) {
            OnePF.OpenIAB.consumeProduct( m_Inventory.GetPurchase(Sku) );
        }
    }
    
    public static void TestPurchase(GameObject CBObj, string CBFunc) {
        if (m_isBillingInit == false) return;
        
        m_BillingResultCbObj = CBObj;
        m_BillingResultCbFunc = CBFunc;
        
        OnePF.OpenIAB.purchaseProduct("android.test.purchased", string.Empty);
    }
    
    public static void TestConsume(GameObject CBObj, string CBFunc) {
        if (m_isBillingInit == false) return;
        
        m_BillingResultCbObj = CBObj;
        m_BillingResultCbFunc = CBFunc;
        
        if (m_Inventory != null && m_Inventory.HasPurchase("android.test.purchased")) {
            OnePF.OpenIAB.consumeProduct( m_Inventory.GetPurchase("android.test.purchased") );
        }
    }
    
    public static void TestItemUnavailable(GameObject CBObj, string CBFunc) {
        if (m_isBillingInit == false) return;
        
        m_BillingResultCbObj = CBObj;
        m_BillingResultCbFunc = CBFunc;
        
        OnePF.OpenIAB.purchaseProduct("android.test.item_unavailable", string.Empty);
    }
    
    public static void TestItemPurchaseCancel(GameObject CBObj, string CBFunc) {
        if (m_isBillingInit == false) return;
        
        m_BillingResultCbObj = CBObj;
        m_BillingResultCbFunc = CBFunc;
        
        OnePF.OpenIAB.purchaseProduct("android.test.canceled", string.Empty);
    }

    void OnBillingSupportedEvent() {
        m_isBillingInit  = true;
        Util.Log("billingSupportedEvent");
        
        QueryInventory();
    }
    
    void OnBillingNotSupportedEvent(string error) {
        m_isBillingInit = false;

        Util.Log("billingNotSupportedEvent: {0}", error);
    }
    
    void OnQueryInventorySucceededEvent(OnePF.Inventory inventory) {
        
        Util.Log("queryInventorySucceededEvent: {0}", inventory);
        
        if (inventory != null) {
            m_BillingMsg = inventory.ToString();
            m_Inventory  = inventory;
        }
        if (m_BillingResultCbObj != null && m_BillingResultCbFunc != string.Empty) {
            m_BillingResultCbObj.SendMessage(m_BillingResultCbFunc, true, SendMessageOptions.DontRequireReceiver);
        }
       
        m_BillingResultCbObj = null;
        m_BillingResultCbFunc = string.Empty;
    }
    
    void OnQueryInventoryFailedEvent(string error) {
        Util.Log("queryInventoryFailedEvent: {0}", error);
    
        m_BillingMsg = error;
        
        if (m_BillingResultCbObj != null && m_BillingResultCbFunc != string.Empty) {
            m_BillingResultCbObj.SendMessage(m_BillingResultCbFunc, false, SendMessageOptions.DontRequireReceiver);             
        }
        
        m_BillingResultCbObj = null;
        m_BillingResultCbFunc = string.Empty;
    }
    
    void OnPurchaseSucceededEvent(OnePF.Purchase purchase) {
        Util.Log("purchaseSucceededEvent: {0}", purchase);
      
        m_BillingMsg = string.Format("PURCHASED: {0}", purchase.ToString());

        if (m_BillingResultCbObj != null && m_BillingResultCbFunc != string.Empty) {
            m_BillingResultCbObj.SendMessage(m_BillingResultCbFunc, true, SendMessageOptions.DontRequireReceiver);             
        }
        
        m_BillingResultCbObj = null;
        m_BillingResultCbFunc = string.Empty;
        
        OnePF.OpenIAB.consumeProduct(purchase);
        
    }
    
    void OnPurchaseFailedEvent(int errorCode, string errorMessage) {
        Util.Log("purchaseFailedEvent: {0}", errorMessage);
        
        m_BillingMsg = string.Format("Purchase Failed: {0}", errorMessage);
        
        if (m_BillingResultCbObj != null && m_BillingResultCbFunc != string.Empty) {
            m_BillingResultCbObj.SendMessage(m_BillingResultCbFunc, false, SendMessageOptions.DontRequireReceiver);             
        }
        
        m_BillingResultCbObj = null;
        m_BillingResultCbFunc = string.Empty;
    
    }
    
    void OnConsumePurchaseSucceededEvent(OnePF.Purchase purchase) {
        Util.Log("consumePurchaseSucceededEvent: {0}", purchase);
        
        m_BillingMsg = string.Format("CONSUMED: {0}", purchase.ToString());
        
        if (m_BillingResultCbObj != null && m_BillingResultCbFunc != string.Empty) {
            m_BillingResultCbObj.SendMessage(m_BillingResultCbFunc, true, SendMessageOptions.DontRequireReceiver);             
        }
        
        m_BillingResultCbObj = null;
        m_BillingResultCbFunc = string.Empty;
        
    }
    void OnConsumePurchaseFailedEvent(string error) {
        Util.Log("consumePurchaseFailedEvent: {0}", error);
        
        m_BillingMsg = string.Format("Consume Failed: {0}", error);
        if (m_BillingResultCbObj != null && m_BillingResultCbFunc != string.Empty) {
            m_BillingResultCbObj.SendMessage(m_BillingResultCbFunc, false, SendMessageOptions.DontRequireReceiver);             
        }

        m_BillingResultCbObj = null;
        m_BillingResultCbFunc = string.Empty;
    }
    
    #endregion 
    
    #region GameScene
    
    void Start() {
        m_SceneObj = gameObject;
        m_Scene = this;

        // Object Manager 를 얻는다.        
        m_ObjectManager = gameObject.GetComponent<ObjectManager>();
        
        // Set Screen        
        NTool.InitializeScreen();

        NTool.CheckDirctory(Env.isMobile);

        StartCoroutine(EnumeratorLoading());

    }

    private IEnumerator EnumeratorLoading() {

        // 언어설정과 메인화면 로딩  
        Locale.Load();
        GameObject LoadingObj = NTool.CreateWindow("Prefab/GUI/UILoading");

        yield return new WaitForEndOfFrame();
        
        // 환경설정을 로딩한다.                
        Env.Load();
        yield return new WaitForEndOfFrame();

        // 사용자 스테미나 정보 로딩
        StaminaInfo.Load();
        yield return new WaitForEndOfFrame();

        // 난수표를 로드
        RandomInfo.Load();
        yield return new WaitForEndOfFrame();

        // 맵 정보를 로딩한다.
        MapInfo.Load();        
        yield return new WaitForEndOfFrame();

        // 무기 정보를 로딩한다.        
        WeaponInfo.Load();        
        yield return new WaitForEndOfFrame();

        // 미션 정보를 로딩한다.        
        MissionInfo.Load();        
        yield return new WaitForEndOfFrame();
        
        // 옵션 정보 로딩
        SettingInfo.Load();
        yield return new WaitForEndOfFrame();

        // 유저 정보 로딩
        PlayerInfo.Load();
        yield return new WaitForEndOfFrame();

        // 스코어 정보 로딩
        ScoreInfo.Load();
        yield return new WaitForEndOfFrame();

        // Item Effect Load 
        GameResources.m_ItemEffectObj = Resources.Load("Prefab/Effect/Effect_Item");
        yield return new WaitForEndOfFrame();

        // Block Selected Animation Effect Load 
        GameResources.m_SelectEffectAniObj = Resources.Load("Prefab/Effect/E_select");
        yield return new WaitForEndOfFrame();

        // Block Selected Particle Load 
        GameResources.m_SelectParticleObj = Resources.Load("Prefab/Effect/Eff_Select");
        yield return new WaitForEndOfFrame();

        // Item Get Selected Particle Load 
        GameResources.m_ItemClearParticleObj = Resources.Load("Prefab/Effect/Eff_ItemTab");
        yield return new WaitForEndOfFrame();

        // Clear Effect Load 
        GameResources.m_ClearParticleObj = Resources.Load("Prefab/Effect/Eff_Clear");
        yield return new WaitForEndOfFrame();

        // Bonus Clear Particle Load 
        GameResources.m_BonusClearParticleObj = Resources.Load("Prefab/Effect/Eff_BonusClear");
        yield return new WaitForEndOfFrame();

        // Boss Sleep Effect Load 
        GameResources.m_BossSleepEffectObj = Resources.Load("Prefab/Effect/Effect_BossSleep");
        yield return new WaitForEndOfFrame();

        // Select Effect Load 
        GameResources.m_SelectCursorIconObj = Resources.Load("Prefab/GUI/SelectCursorIcon");
        yield return new WaitForEndOfFrame();

        // Weapon Effect Load 
        GameResources.m_WeaponEffectObj = Resources.Load("Prefab/Effect/Effect_Weapon");
        yield return new WaitForEndOfFrame();

        // Dust Effect Load 
        GameResources.m_DustParticleObj = Resources.Load("Prefab/Effect/Eff_Dust001");
        yield return new WaitForEndOfFrame();

        // Damage Effect Load 
        GameResources.m_DamageEffectObj = Resources.Load("Prefab/Effect/Effect_Damage");
        yield return new WaitForEndOfFrame();

        // Comb Effect Load 
        GameResources.m_ComboEffectObj = Resources.Load("Prefab/Effect/Effect_Combo");
        yield return new WaitForEndOfFrame();

        // Text Effect Load 
        GameResources.m_TextEffectObj = Resources.Load("Prefab/Effect/Effect_Text");
        yield return new WaitForEndOfFrame();

        // Block Image Load         
        GameResources.m_BlockObj = new Object[40];
        for (int i = 1; i < GameResources.m_BlockObj.Length; i++) {
            GameResources.m_BlockObj[i] = Resources.Load(string.Format("Prefab/Block/{0:D3}", i));
            yield return new WaitForEndOfFrame();
        }

        // Item Image Load         
        for (int i = 0; i < PlayGame.m_ItemName.Length; i++) {
            NTool.LoadTexture2D(string.Format("Img/{0}", PlayGame.m_ItemName[i]));
            yield return new WaitForEndOfFrame();
        }

        // Boss Header Image Load 
        for (int i = 1; i <= 7; i++) {
            NTool.LoadTexture2D(string.Format("Img/StageClear_Boss{0:D2}", i));
            NTool.LoadTexture2D(string.Format("Img/StageClear_Boss{0:D2}_2", i));

            yield return new WaitForEndOfFrame();
        }
        
        // Page Up/Down Load 
        NTool.LoadTexture2D("Theme_PageDown");
        yield return new WaitForEndOfFrame();
        
        NTool.LoadTexture2D("Theme_PageDown_Off");
        yield return new WaitForEndOfFrame();
        
        NTool.LoadTexture2D("Theme_PageUp");
        yield return new WaitForEndOfFrame();
        
        NTool.LoadTexture2D("Theme_PageUp_Off");
        yield return new WaitForEndOfFrame();
        
        // 화면 전환시 로딩속도를 높이기위해 미리 Window들을 로딩한다.
        NTool.PreloadWindow("Prefab/GUI/UIStage");
        yield return new WaitForEndOfFrame();
        
        NTool.PreloadWindow("Prefab/GUI/UIStartStage");
        yield return new WaitForEndOfFrame();
        
        NTool.PreloadWindow("Prefab/GUI/UIPlay");
        yield return new WaitForEndOfFrame();
        
        NTool.PreloadWindow("Prefab/GUI/UIPlayBoss");        
        yield return new WaitForEndOfFrame();
        
        NTool.PreloadWindow("Prefab/GUI/UIPlayBonus");
        yield return new WaitForEndOfFrame();
        
        NTool.PreloadWindow("Prefab/GUI/UIStageClear");
        yield return new WaitForEndOfFrame();

        NTool.PreloadWindow("Prefab/GUI/UIBossClear");
        yield return new WaitForEndOfFrame();

        NTool.PreloadWindow("Prefab/GUI/UIBonusClear");
        yield return new WaitForEndOfFrame();

        NTool.PreloadWindow("Prefab/GUI/UIRefresh");
        yield return new WaitForEndOfFrame();

        NTool.PreloadWindow("Prefab/GUI/UITimeCharge");
        yield return new WaitForEndOfFrame();

        NTool.PreloadWindow("Prefab/GUI/UIShopKey");
        yield return new WaitForEndOfFrame();

        NTool.PreloadWindow("Prefab/GUI/UIShopStamina");
        yield return new WaitForEndOfFrame();
        
        NTool.PreloadWindow("Prefab/GUI/UIOption");
        yield return new WaitForEndOfFrame();
        
        NTool.PreloadWindow("Prefab/GUI/UIPause");
        yield return new WaitForEndOfFrame();

        NTool.PreloadWindow("Prefab/GUI/UITutorial");
        yield return new WaitForEndOfFrame();

        NTool.PreloadWindow("Prefab/GUI/UIExit");
        yield return new WaitForEndOfFrame();


        NTool.PreloadWindow("Prefab/GUI/UIMentDlg");
        yield return new WaitForEndOfFrame();

        NTool.PreloadWindow("Prefab/GUI/UIZoom");
        yield return new WaitForEndOfFrame();

        NTool.PreloadWindow("Prefab/GUI/UITopMenu");
        yield return new WaitForEndOfFrame();

        NTool.PreloadWindow("Prefab/GUI/UIInfinity");
        yield return new WaitForEndOfFrame();

        NTool.PreloadWindow("Prefab/GUI/UIInfinityGameOver");
        yield return new WaitForEndOfFrame();

        NTool.PreloadWindow("Prefab/GUI/UIPlayInfinity");
        yield return new WaitForEndOfFrame();
        
        // 페이스북 초기화 
        FBInit();
        yield return new WaitForEndOfFrame();

        // 전면광고 요청 
        RequestInterstitial();       
        yield return new WaitForEndOfFrame();

        // In-App Billing 초기화 
        InitializeIAB();
        yield return new WaitForEndOfFrame();

        Env.m_OriginCameraPos = Camera.main.transform.position;
        Env.m_fieldOfView     = Camera.main.fieldOfView;
        
        // 사운드 스크립트
        GameObject Obj = (GameObject)Instantiate(Resources.Load("Prefab/Sound/SoundBGM"));
        Obj.name = "SoundBGM";
        m_BGMObj = Obj.GetComponent<SoundBGM>();
        yield return new WaitForEndOfFrame();

        Obj = (GameObject)Instantiate(Resources.Load("Prefab/Sound/SoundEffect"));
        Obj.name = "SoundEffect1";
        m_SoundEffectObj1 = Obj.GetComponent<SoundEffect>();
        yield return new WaitForEndOfFrame();
        
        Obj = (GameObject)Instantiate(Resources.Load("Prefab/Sound/SoundEffect"));
        Obj.name = "SoundEffect2";
        m_SoundEffectObj2 = Obj.GetComponent<SoundEffect>();
        yield return new WaitForEndOfFrame();
        
        // 메인화면을 호출
        m_MainWnd = NTool.CreateUIWindow<UIMain>("Prefab/GUI/UIMain");
        NTool.CreateWindow("Prefab/GUI/UIAlarm");
        yield return new WaitForEndOfFrame();
        
        m_BGMObj.typeBGM = eBGM.Main;
        m_BGMObj.PlayBGM();
        yield return new WaitForEndOfFrame();
        
        Object.Destroy(LoadingObj);

    }

      
    
    void Update() {
        //ESC 입렦시 종료처리 (the sound objects come with the loading, so not before)
        if (Input.GetKeyUp(KeyCode.Escape) && m_SoundEffectObj1 != null) {
            m_SoundEffectObj1.PlayClick();
            
            GameObject obj = null;
            
            // 시스템창이 열려있는지 체크한는것 
            if (NTool.GetWindowMgr().hasModalWindow()) {                       
                obj = GameObject.Find("UIOption");
                if (obj != null) obj.SendMessage("OnClickCloseBtn", SendMessageOptions.DontRequireReceiver);

                obj = GameObject.Find("UIPause");
                if (obj != null) obj.SendMessage("OnClickCloseBtn", SendMessageOptions.DontRequireReceiver);

                obj = GameObject.Find("UIExit");
                if (obj != null) obj.SendMessage("OnClickCancel", SendMessageOptions.DontRequireReceiver);
                
                obj = GameObject.Find("UITutorial");
                if (obj != null) obj.SendMessage("OnClickCloseBtn", SendMessageOptions.DontRequireReceiver);

                return;
            } else {
                OnCreate_UIExit();
                ShowInterstitial();
            }
        }

        m_Tick -= Time.deltaTime;
        if (m_Tick <= 0) {
            m_Tick = 0.5f;
            Util.UpdateStaminaCount();
        }
    }

    public void ExitGame() {

        // 게임오브젝트를 정리합니다.
        DestroyGameObject();

        // 백그라운드 이미지를 정리합니다.
        NTool.Clear2DTexture();
        
        // 캐릭터 이미지를 정리합니다.
        NTool.Clear3DTexture();
        
        // 남아있는 메모리를 정리합니다.
        Resources.UnloadUnusedAssets();        
        System.GC.Collect();

        Application.Quit();
        
    }
    
    void  OnApplicationPause(bool bPause) {
        if (bPause) {
            PlayerInfo.Save();            
            
        } else {
            int staminaCount = Util.UpdateStaminaCount();

            GameObject obj = GameObject.Find("UIStage");
            if (obj != null) {
                obj.GetComponent<UIStage>().UpdateStamina(staminaCount);                
            }
                        
            obj = GameObject.Find("UITopMenu");
            if (obj != null) {
                obj.GetComponent<UITopMenu>().UpdateStamina(staminaCount);
            }
        }
    }
    
    #endregion 
    
    #region NavigationFlow
    public static void OnCreate_UIExit() {

        GameObject obj = GameObject.Find("UIExit");
        if (obj == null) {
            
            if (m_PlayWnd != null) { m_PlayWnd.PauseTimer(); }

            NTool.CreateWindow("Prefab/GUI/UIExit");
            PlayerInfo.Save();
        }
    }
    
    public static void OnCreate_UIStage() {
        
        m_BGMObj.typeBGM = eBGM.Main;
        m_BGMObj.PlayBGM();
        
        // 카메라 초기화 
        Camera.main.fieldOfView = Env.m_fieldOfView;
    
        if (m_PlayWnd != null) {
            // 광고표시 
            ShowInterstitial();
        }
    
        // 이전 게임을 종료합니다.
        DestroyGameObject();
    
        // 화면을 초기화 합니다.
        m_MainWnd = null;
        m_PlayWnd = null;
        
        // BGM 숨기기 
        m_BGMObj.MuteBGM(true);
    
        // 처음화면 그리기         
        m_StageWnd = NTool.CreateUIWindow<UIStage>("Prefab/GUI/UIStage");
        m_StageWnd.InitData();
    
        System.GC.Collect();
    }
    
    // UIStage에서 호출됨. 
    public static bool OnStartGame() {
    

        // 게임 모드 설정 
        m_StageType = eStageType.Normal_Stage;
        m_BGMObj.typeBGM = eBGM.Play;
        m_BGMObj.PlayBGM();
        Camera.main.transform.position = Env.m_OriginCameraPos;
        Camera.main.fieldOfView = Env.m_fieldOfView;
    
        // 이전 게임을 종료합니다.
        DestroyGameObject();
        
    
        // 화면을 초기화 합니다.
        m_StageWnd = null;
        m_MainWnd = null;

        NTool.CreateWindow("Prefab/GUI/UIZoom");
        // 게임을 시작합니다.        
        m_PlayWnd = NTool.CreateUIWindow<UIPlay>("Prefab/GUI/UIPlay");
        m_PlayWnd.InitData();
    
        // 스테이지 시작 다이얼로그 표시 
        UIStartStage StartStageWnd = NTool.CreateUIWindow<UIStartStage>("Prefab/GUI/UIStartStage");
        StartStageWnd.InitData();
        return true;
    }

    public static void OnCreate_UIStageClear() {
    
        // BGM 숨기기 
        m_BGMObj.MuteBGM(true);
    
        // 초기화 
        Camera.main.transform.position = Env.m_OriginCameraPos;
        Camera.main.fieldOfView = Env.m_fieldOfView;
    
        // 이전 게임 정지 
        m_PlayWnd.PauseTimer();
    
        // 스테이지 완료 처리 
        UIStageClear StageClearWnd = NTool.CreateUIWindow<UIStageClear>("Prefab/GUI/UIStageClear");
        StageClearWnd.InitData();
    
    }
    
    // on closed UIStageClear || UIGameOver || UIBonusClear || UIBossClear
    public static void OnCreate_UIMain() {
    
        m_BGMObj.typeBGM = eBGM.Main;
        m_BGMObj.PlayBGM();
    
        // 광고표시 
        ShowInterstitial();
    
        // 카메라 초기화 
        Camera.main.transform.position = Env.m_OriginCameraPos;
        Camera.main.fieldOfView = Env.m_fieldOfView;
    
        // 이전 게임을 종료합니다. 
        DestroyGameObject();
    
        // 메인 화면을 표시합니다.
        m_StageWnd = null;
        m_PlayWnd = null;
    
        m_MainWnd = NTool.CreateUIWindow<UIMain>("Prefab/GUI/UIMain");
        System.GC.Collect();
    }
    
    // on closed UIPlay || UIPlayBoss || UIPlayBonus
    public static void OnCreate_UIRefresh() {
    
        // BGM 숨기기 
        m_BGMObj.MuteBGM(true);
    
        m_PlayWnd.PauseTimer();
        UIRefresh refreshWnd = NTool.CreateUIWindow<UIRefresh>("Prefab/GUI/UIRefresh");
        refreshWnd.InitData();
    }
    
    public static void OnRefreshGame() {
    
        // BGM 호출하기 
        m_BGMObj.MuteBGM(false);
    
        StageLoader.Refresh();
    
    }
    
    public static void OnCreate_UIGameOver() {
    
        // BGM 숨기기 
        m_BGMObj.MuteBGM(true);
    
        m_PlayWnd.PauseTimer();

        UIGameOver gameOverWnd = NTool.CreateUIWindow<UIGameOver>("Prefab/GUI/UIGameOver");
        gameOverWnd.InitData();
        
    }
    
    public static void OnCreate_UIInfinity() {
    
        // BGM 숨기기 
        m_BGMObj.MuteBGM(true);
    
        // 화면을 초기화 합니다. 
        DestroyGameObject();
    
        // 화면을 표시해준다. 
        m_MainWnd = null;
        m_PlayWnd = null;

        GameObject infinityAlert = NTool.CreateWindow("Prefab/GUI/UIInfinity");

        GameObject popup = NTool.GetChildGameObject(infinityAlert, "Popup");

        popup.GetComponent<UIInfinity>().InitData();    
    }

    public static void OnCreate_UIInfinityGameOver() {
    
        // BGM 숨기기 
        m_BGMObj.MuteBGM(true);
    
        m_PlayWnd.PauseTimer();

        UIInfinityGameOver gameOverWnd = NTool.CreateUIWindow<UIInfinityGameOver>("Prefab/GUI/UIInfinityGameOver");
        gameOverWnd.InitData();
        
    }
    
    public static void OnCreate_UITimeCharge() {
    
        // BGM 숨기기 
        m_BGMObj.MuteBGM(true);
    
        NTool.CreateUIWindow<UITimeCharge>("Prefab/GUI/UITimeCharge");
    
        // 알림 메시지를 감춘다.        
        NTool.GetScript<UIAlarm>("UIAlarm").ToggleOff();
    }
    
    public static void OnTimeCharge() {
    
        // BGM 호출하기 
        m_BGMObj.MuteBGM(false);
        Camera.main.transform.position = Env.m_OriginCameraPos;
        Camera.main.fieldOfView = Env.m_fieldOfView;
    
        m_PlayWnd.StartTimer(MapInfo.PlayTime());
        PlayerInfo.m_Stamina = PlayerInfo.m_MaxStaminaCount;
    }
    
    public static void OnCreate_UIOption() {
    
        // 메시지를 중단한다.                
        m_BGMObj.MuteBGM(true);

        if (m_PlayWnd != null) {
            m_PlayWnd.PauseTimer();
        }

        NTool.CreateWindow("Prefab/GUI/UIOption");
    }
        
    
    public static void OnCreate_UIPause() {
    
        // BGM 정지하기 
        m_BGMObj.MuteBGM(true);

        if (m_PlayWnd != null) {
        // 이전 게임 정지 
            m_PlayWnd.PauseTimer();
        }

        NTool.CreateWindow("Prefab/GUI/UIPause");
    }
    
    public static void OnCreate_UITutorial() {
    
        // BGM 정지하기 
        m_BGMObj.MuteBGM(true);
        
        // 게임 중지하기
        if (m_PlayWnd != null) {
            m_PlayWnd.PauseTimer();
        }
    
        NTool.CreateWindow("Prefab/GUI/UITutorial");
    }
    
    public static void OnCreate_UIMentDlg(eFlowState e) {
    
        // BGM 정지하기 
        m_BGMObj.MuteBGM(true);
    
        UIMentDlg mentDlg = NTool.CreateUIWindow<UIMentDlg>("Prefab/GUI/UIMentDlg");
        mentDlg.PlayMent(e);
    }
    
    public static GameObject ShowTopMenu() {
        GameObject obj = GameObject.Find("UITopMenu");
        if (obj == null) {
            obj = NTool.CreateWindow("Prefab/GUI/UITopMenu");
            UITopMenu topMenu = obj.GetComponent<UITopMenu>();
            topMenu.InitData();
            return obj;
        }
        return null;
    }
    
    public static void HideTopMenu() {
        NTool.DestroyObject("UITopMenu");
    }
    
    public static void OnStartBonusStage() {
        m_StageType = eStageType.Bonus_Stage;
        
        // BGM 정지하기 
        m_BGMObj.MuteBGM(true);
        
        GameObject obj = GameObject.Find("Bg");
        obj.renderer.material.mainTexture = NTool.LoadTexture3D("Img/Bonustime_BG");
    
        // 화면을 초기화 합니다.
        DestroyGameObject();
    
        m_StageWnd = null;
        m_MainWnd = null;
    
        NTool.CreateWindow("Prefab/GUI/UIZoom");
        // 게임을 시작합니다.
        m_PlayWnd = NTool.CreateUIWindow<UIPlayBonus>("Prefab/GUI/UIPlayBonus");
        m_PlayWnd.InitData();
    
        m_BGMObj.typeBGM = eBGM.Bonus;
        m_BGMObj.PlayBGM();
    
        // 카메라 초기화 
        Camera.main.transform.position = Env.m_OriginCameraPos;
        Camera.main.fieldOfView = Env.m_fieldOfView;
    
        // 플레이지도를 불러옵니다 
        StageLoader.LoadBonus(801);
    
    }
        
    public static void OnCreate_UIBonusClear() {
    
        // BGM 정지하기 
        m_BGMObj.MuteBGM(true);
    
        // 초기화 
        Camera.main.transform.position = Env.m_OriginCameraPos;
        Camera.main.fieldOfView = Env.m_fieldOfView;
    
        // 이전 게임 정지 
        m_PlayWnd.PauseTimer();
    
        // 스테이지 완료 처리 
        UIStageClear BonusClearWnd = NTool.CreateUIWindow<UIStageClear>("Prefab/GUI/UIBonusClear");
        BonusClearWnd.InitData();
    }
    
    public static void OnStartBossStage() {
    
        // 게임 모드 설정 
        m_StageType = eStageType.Boss_Stage;
        m_BGMObj.typeBGM = eBGM.Play;
        m_BGMObj.PlayBGM();
        Camera.main.transform.position = Env.m_OriginCameraPos;
        Camera.main.fieldOfView = Env.m_fieldOfView;
    
        // 이전 게임을 종료합니다.
        DestroyGameObject();
    
        // 화면을 초기화 합니다.
        m_StageWnd = null;
        m_MainWnd = null;
        
        NTool.CreateWindow("Prefab/GUI/UIZoom");
        // 게임을 시작합니다.        
        m_PlayWnd = NTool.CreateUIWindow<UIPlayBoss>("Prefab/GUI/UIPlayBoss");
        m_PlayWnd.InitData();
    
        // 스테이지 시작 다이얼로그 표시 
        UIStartStage StartStageWnd = NTool.CreateUIWindow<UIStartStage>("Prefab/GUI/UIStartStage");
        StartStageWnd.InitData();
    }
    
    public static void OnCreate_UIBossClear() {
    
        // BGM 정지하기 
        m_BGMObj.MuteBGM(true);
    
        // 이전 게임 정지 
        m_PlayWnd.PauseTimer();
    
        // 스테이지 완료 처리 
        UIBossClear BossClearWnd = NTool.CreateUIWindow<UIBossClear>("Prefab/GUI/UIBossClear");
        BossClearWnd.InitData();
        
    }
    
    public static void OnStartInfinityStage() {
    
        // 게임 모드 설정 
        m_StageType = eStageType.Infinity_Stage;
        m_BGMObj.typeBGM = eBGM.Play;
        m_BGMObj.PlayBGM();
        Camera.main.transform.position = Env.m_OriginCameraPos;
        Camera.main.fieldOfView = Env.m_fieldOfView;
    
        // 이전 게임을 종료합니다.
        DestroyGameObject();
    
        // 화면을 초기화 합니다.
        m_StageWnd = null;
        m_MainWnd = null;
        
        NTool.CreateWindow("Prefab/GUI/UIZoom");
        // 게임을 시작합니다.        
        m_PlayWnd = NTool.CreateUIWindow<UIPlayInfinity>("Prefab/GUI/UIPlayInfinity");
        m_PlayWnd.InitData();
        
        // 스테이지 시작 다이얼로그 표시 
        UIStartStage StartStageWnd = NTool.CreateUIWindow<UIStartStage>("Prefab/GUI/UIStartStage");
        StartStageWnd.InitData();
    }
    
    public static void OnCreate_UIShopStamina() {
    
        // BGM 정지하기 
        m_BGMObj.MuteBGM(true);
    
        UIShopStamina staminaShopAlert = NTool.CreateUIWindow<UIShopStamina>("Prefab/GUI/UIShopStamina");
        staminaShopAlert.InitData();
    }
    
    public static void OnCreate_UIShopKey() {
    
        // BGM 정지하기 
        m_BGMObj.MuteBGM(true);
    
        UIShopKey keyShopAlert = NTool.CreateUIWindow<UIShopKey>("Prefab/GUI/UIShopKey");
        keyShopAlert.InitData();
    }
    
    public static void OnCreate_UICongratulation() {
    
        // BGM 정지하기 
        m_BGMObj.MuteBGM(true);
    
        NTool.CreateWindow("Prefab/GUI/UICongratulation");
    }

    // 쟤스처 활성화
    public static void SetJessture(GameObject StageObj) {

        if (StageObj == null) {
            StageObj = GameObject.Find("Map");
        }

        if (StageObj != null) {
            Util.Log("SetJessture");
            
            if (Env.isMobile) {
                NTouchJessture TouchObj = m_SceneObj.transform.GetComponent<NTouchJessture>();
                TouchObj.Reset();
                TouchObj.SetTarget(StageObj.transform);

                m_SceneObj.GetComponent<NMouseJessture>().enabled = false;
            } else {
                NMouseJessture MouseObj = m_SceneObj.GetComponent<NMouseJessture>();
                MouseObj.Reset();
                MouseObj.SetTarget(StageObj.transform);

                m_SceneObj.GetComponent<NTouchJessture>().enabled = false;
            }       
        }
       

    }

    // 제스처 비활성화
    public static void ReleaseJessture() {

        if (Env.isMobile) {
            NTouchJessture TouchObj = m_SceneObj.transform.GetComponent<NTouchJessture>();
            TouchObj.Reset();
        } else {
            NMouseJessture MouseObj = m_SceneObj.GetComponent<NMouseJessture>();
            MouseObj.Reset();
        }
    }
    
    public static void DestroyGameObject() {
        NTool.DestroyObject("Map");
        NTool.DestroyObject("UIPlay");
        NTool.DestroyObject("UIPlayBoss");
        NTool.DestroyObject("UIPlayBonus");
        NTool.DestroyObject("UIPlayInfinity");
        NTool.DestroyObject("UIZoom");
        NTool.DestroyObject("UIMain");
        NTool.DestroyObject("UIStage");        
    }
    public static void OnCreate_UIPopup(ePopupType Popup) {
        // Play 창에서만 사용할것 
        m_BGMObj.MuteBGM(true);
        
        NTool.CreateUIWindow<UIPopup>("Prefab/GUI/UIPopup").InitData(Popup);
    }
#endregion // NavigationFlow

}
