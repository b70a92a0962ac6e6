/*
 * Shared enumerations for the Eltanix namespace, covering game modes, player and boss states,
 * popups, win conditions, scenes, store transactions and settings. They are plain values with no
 * methods. Several of them end in a Count member equal to the number of members declared before
 * it. Several others pin explicit numbers, so adding or reordering members leaves the existing
 * values unchanged.
 */
namespace Eltanix
{
    // *** NEW ENUMS PLEASE ADD IN ALPHABETIC ORDER ***
    public enum AlienSelectionPosition
    {
        /// <summary>
        /// Implicit values: Left = 0, Down = 1, Right = 2, Up = 3.
        /// </summary>
        Left,
        Down,
        Right,
        Up,

        /// <summary>
        /// Count is 4, one past Up, so it can bound a loop or array over the four positions without
        /// being one of them.
        /// </summary>
        Count
    };

    public enum AttackLaneEnum
    {
        /// <summary>
        /// Left = 0, Front = 1, Right = 2; the trailing comma after Right adds no member.
        /// </summary>
        Left,
        Front,
        Right,
    };

    public enum Ben10AnalyticControllerType
    {
        AdobeCloudMarketing,
        Comscore,
        Upsight
    };

    public enum Ben10CollectibleType
    {
        /// <summary>
        /// None = 0 is the value an unset field of this type holds by default.
        /// </summary>
        None,
        Coin,
        CoinPack,
        Challenge,
        Chest
    };

    public enum Ben10DataControllerType
    {
        GameSettings,
        Levels,
        Modules,
        ModuleObjects,
        Player,
        Store,
        Items,
        Boosters,
        Characters,
        Tutorials,
        Omnitrix,
        Chests,
        LevelChests
    };

    public enum Ben10GameModeType
    {
        /// <summary>
        /// Every member has an explicit number, so inserting or reordering members keeps the
        /// existing values.
        /// </summary>
        None = 0,
        Splash = 1,
        Menu = 2,
        Gameplay = 3,
        GameplayInfinite = 4,
        Story = 5,
        Loading = 6,
        Credits = 7,
        UpToSpeed = 8,
        XenoTournament = 9,
    };

    public enum Ben10PlayerStateEnum
    {
        /// <summary>
        /// None = 0 is the default; the rest count up by one in declaration order, so inserting a
        /// state shifts the value of every state after it.
        /// </summary>
        None,
        Run,
        Jump,
        Roll,
        ChangeLane,
        ChangeLaneLeft,
        ChangeLaneRight,
        Fall,
        FastFall,
        Drop,
        WallRun,
        WallRunJump,
        WallRunRoll,
        WallRunFall,
        WallRunChangeLane,
        WallRunChangeLaneLeft,
        WallRunChangeLaneRight,
        WallRunTap,
        Die,
        Defend,
        LoseLife,
        Tap,
        DoubleTap,
        ReturnToTrack,
        AttackFromAbove,
        DoubleJump,
        ReturnToTrackLeft,
        ReturnToTrackRight,
        WallRunLeft,
        WallRunRight,
        JumpChangeLaneLeft,
        JumpChangeLaneRight,
        FallChangeLaneLeft,
        FallChangeLaneRight,
        WallRunRollLeft,
        WallRunRollRight,
        WallRunJumpLeft,
        WallRunJumpRight,
        WallRunFallRight,
        WallRunFallLeft,
        FallDoubleJump,
        FastFallDoubleJump,
        LeftAttack,
        RightAttack,
        AttackEnemy,
        FrontAttack,
        UpAttack,
        Shoot,
        DropAttack,
        AttackOnAir,
        FrontHitAttack,
        LeftHitAttack,
        RightHitAttack,
        UpHitAttack,
        DropHitAttack,
        AvoidEnemyFront,
        AvoidEnemyRight,
        AvoidEnemyLeft,
        AvoidEnemyUp,
        Idle,
        LeaveRustbucket,
        RightAttackOnAir,
        LeftAttackOnAir,
        ThrowObjects,
        SuperJump,
        FallAfterAvoid,
        FallJump
    };

    public enum Ben10PopUpType
    {
        /// <summary>
        /// Values are implicit from 0, and the trailing comments record some of them; for example
        /// Splash is 5 and Pause is 7.
        /// </summary>
        Main, //0
        TeamSelection, //1
        LevelInfo, //2
        LevelCompleted, //3
        LevelFailed,//4
        Splash,
        LoadingScreen, //6
        Pause,
        Settings, //8
        MapSelection,
        ImproveOmnitrix,
        ImproveAlien,
        BenSkin, //12
        LevelCompleteExperience, //13
        BoosterSelection,
        StoreItemInfo, //15
        StoreReward, //16
        Tutorial,
        Language, //18
        Continue,
        Reward, //20
        StoreWaiting,
        ShopSuccess,
        Debug, //23
        TermsOfUsePopUp, //24
        TermsOfUseDetail,
        Credits,
        /// <summary>
        /// None and Count sit before the last four popups, so Count is one past None rather than the
        /// number of popups.
        /// </summary>
        None,
        Count,
        /// <summary>
        /// TapToRunInGame is 29, one after Count = 28, so the last four popups have values above
        /// Count.
        /// </summary>
        TapToRunInGame, //29
        PaidStoreDialogPopUp,
        StoreItemBuyFailed, //31
        UpdateDialog
    };

    public enum Ben10WinConditionType
    {
        /// <summary>
        /// Explicit numbers run from 0 to 13 with no gaps, and None = 0 is also the default.
        /// </summary>
        None = 0,
        Meters = 1,
        Time = 2,
        Coins = 3,
        KillEnemies = 4,
        KillEnemiesByType = 5,
        KillEnemiesByAction = 6,
        Score = 7,
        Altitude = 8,
        Collect = 9,
        Action = 10,
        Transformations = 11,
        BossHit = 12,
        HexHit = 13,

    }

    public enum BossChangeLaneDirecction
    {
        Right,
        Left
    }

    public enum BossHitButtonState
    {
        On,
        Off
    }

    public enum BossStateEnum
    {
        /// <summary>
        /// None = 0; Die is 16, with DieAdvance = 17 and DieLanding = 18 after it.
        /// </summary>
        None,
        Advance,
        Attack,
        Landing,
        GoUp,
        Idle,
        Hurt,
        Shoot,
        GoDown,
        ShootCharge,
        IdleShoot,
        ChangeLaneRight,
        ChangeLaneLeft,
        GroundShoot,
        GroundChargeShoot,
        GroundIdle,
        Die,
        DieAdvance,
        DieLanding
    }

    public enum CharacterAvatarType
    {
        TeamSelection,
        TeamSelectionLittle,
        Transformation,
        HUD
    };

    public enum ChestCategory
    {
        None,
        Generic,
        Ben,
        FourArms,
        HeatBlast,
        DiamondHead,
        XLR8,
        CannonBolt,
        Overflow,
        Upgrade,
        Wildvine,
        GreyMatter,
        Stinkfly
    }

    public enum DailyChallengeCollectibleType
    {
        SumoBlue,
        SumoGreen,
        SumoOrange,
        SumoPurple,
        SumoRed,
    }

    /// <summary>
    /// Enemy types with the numbers of ElvaLia.EnemyTypeEnum (EnemyConfig.Type).
    /// </summary>
    public enum EnemyType
    {
        /// <summary>
        /// Base = 0, Flyer = 1, BaseShooter = 2, FlyerShooter = 3; these numbers come only from
        /// declaration order.
        /// </summary>
        Base,
        Flyer,
        BaseShooter,
        FlyerShooter
    }

    public enum Language
    {
        /// <summary>
        /// Default = 0 comes ahead of the language codes, so an unset value reads as Default rather
        /// than En.
        /// </summary>
        Default,
        En,
        Fr,
        It,
        Ru,
        Tr,
        Es,
        Pt,
        Ko,
        Ja
    };

    public enum MapPlayerIndicatorAvatarDirection
    {
        Right,
        RightUp,
        Up,
        LeftUp,
        Left
    };

    public enum MenuSection
    {
        /// <summary>
        /// None = 3 comes after the three sections instead of taking 0, so an unset value of this
        /// type is Store.
        /// </summary>
        Store = 0,
        Map = 1,
        Team = 2,
        None = 3
    };

    public enum RespawnOffsetLane
    {
        /// <summary>
        /// Values are signed lane steps, negative to the left and positive to the right. None =
        /// -100 lies far outside the -3 to 3 range, so it can't be mistaken for a shift. Zero = 0
        /// is a real no-shift offset, distinct from None.
        /// </summary>
        None = -100,
        OneLeft = -1,
        OneRight = 1,
        TwoLeft = -2,
        TwoRight = 2,
        ThreeLeft = -3,
        ThreeRight = 3,
        Zero = 0
    };

    public enum SceneEnum
    {
        PreSplash = 0,
        Splash = 1,
        Gameplay = 2,
        Story = 3
    };

    public enum SceneStateEnum
    {
        Reset,
        Preload,
        Load,
        Unload,
        Postload,
        Ready,
        Run,

        /// <summary>
        /// Count is 7, one past Run, the last state.
        /// </summary>
        Count
    };

    public enum SkyboxType
    {
        Main,
        Normal,
        City,
        Infinite
    };

    public enum SpecialActionType
    {
        InitLevel,
        FinishLevel,
        InitApp
    };

    [System.Serializable]
    public enum StoreTransactionState
    {
        /// <summary>
        /// Purchasing = 0, so an unset state reads as Purchasing.
        /// </summary>
        Purchasing,
        Purchased,
        Failed,
        Restored,
        Deferred,
        Refunded
    };

    public enum UISettingOptionType
    {
        Music,
        Sound,
        Notifications,
        ParentalControl,
    }

}
