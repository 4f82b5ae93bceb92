/*
 * Top-level game flow controller that publishes itself through the static Instance set in Awake.
 * Start begins session tracking and, inside its callback, sets up analytics with an anonymous
 * account keyed by the device's unique ID. OnDestroy ends that tracking. GameInitialize loads the
 * stage before calling GameStartup. GameStart refreshes the HUD and coins, starts the escape game
 * and, only on the first call per instance, begins both platform sign-in services, guarded by
 * Login.
 */
using UnityEngine;

public class GameController : GameControllerBase {

    public static GameController Instance;
    public bool Login;
    public StageController stageController;

    void Awake()
    {
        Instance = this;
    }

    public override void Start()
    {
        base.Start();

        Track.OnStart(delegate {

            TalkingDataGA.OnStart("YOUR_TALKINGDATA_APP_ID", "YOUR_CHANNEL_ID");
            TDGAAccount account = TDGAAccount.SetAccount(Native.GetUniqueID());
            account.SetAccountType(AccountType.ANONYMOUS);
		});
    }

    void OnDestroy()
    {
        Track.OnEnd();
    }

    public override void GameInitialize()
    {
        stageController.Load();
        GameStartup();
    }

    public override void GameStart()
    {
        base.GameStart();

        Singleton<GUIGroup>.Instance.HUD.GameStart();
        Singleton<GUIGroup>.Instance.HUD.UpdateCoin();
        EscapeGameController.Instance.GameStart();
        if (!Login)
        {
            GameManager.Service.GooglePlus.SignIn(() =>
            {
            });

            GameManager.Service.GameCenter.Initialize((r) =>
                {

                });
            Login = true;
        }
    }
}
