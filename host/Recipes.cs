// Unity's scene and prefab data, as recipes for the engine stand-in: each creates the root objects of a scene or prefab with their
// components and sets only what the code cannot get by itself; the stand-in fills the other serialized fields (see stubs/StandIn/Serialization.cs).
using System;
using System.IO;
using System.Reflection;
using RallaLia;
using RallaLia.DiceBreaker;
using RallaLia.DiceBreaker.Comics;
using RallaLia.DiceBreaker.Core;
using RallaLia.DiceBreaker.Encounter;
using RallaLia.DiceBreaker.Screens;
using RallaLia.DiceBreaker.Util;
using RallaLia.DiceBreaker.Visual;
using StandIn;
using UnityEngine;
using UnityEngine.UI;

namespace DiceBreaker.Host
{
    /// <summary>
    /// Each recipe is a delegate kept by the engine under a scene name or a Resources path; a
    /// delegate builds objects only when it is invoked, so RegisterAll itself creates nothing.
    /// </summary>
    public static class Recipes
    {
        // BattleFxManager's prefabs of pooled effects, by field.
        private static readonly string[] DamageTextEffects = { "_damageTextEffectPrefab", "_criticalTextEffectPrefab", "_superCriticalTextEffectPrefab", "_defendedTextEffectPrefab" };
        /// <summary>
        /// Both arrays are used twice: RegisterAll registers one prefab per name under
        /// Effects/NAME, and BattleCore loads each by that path into the BattleFxManager field of
        /// the same name, so every name must be both a field of BattleFxManager and a prefab path.
        /// </summary>
        private static readonly string[] HitEffects = { "_hitNormalAnimationPrefab", "_hitBlockedAnimationPrefab", "_hitCriticalAnimationPrefab",
            "_hitSuperCriticalAnimationPrefab", "_hitLightingPrefabA", "_hitLightingPrefabB", "_hitLightingPrefabC" };

        /// <summary>
        /// Registers recipes only; since it runs before the first LoadScene, the prefab recipes
        /// that scene recipes load are all registered before any scene is built.
        /// </summary>
        public static void RegisterAll()
        {
            // splash and gift01 need nothing set by hand, so their recipes only add the screen
            // component on an object named after its type.
            Engine.RegisterScene("splash", delegate { Add<SplashScreen>(); });
            Engine.RegisterScene("core", Core);
            Engine.RegisterScene("battle_core", BattleCore);
            Engine.RegisterScene("gift01", delegate { Add<GiftAfterFirstBattle>(); });
            Engine.RegisterScene("scene", BundleComic);

            // Screen registers one scene per screen; true adds a NavigationBar object before the
            // screen, and the delegate, when given, sets the references the screen cannot find by
            // itself.
            Screen<RefreshScreen>("refresh", false, null);
            Screen<MainMenuScreen>("menu_main", false, null);
            Screen<BattleScreen>("battle", false, null);
            Screen<BattleSummaryScreen>("battle_summary", false, null);
            Screen<BattleRobottoScreen>("battle_robotto", false, delegate (BattleRobottoScreen s)
            {
                // Three children, RobottoButton1 to RobottoButton3, each with a SpriteRenderer;
                // Children numbers from 1.
                s.Buttons = Children<SpriteRenderer>(s, "RobottoButton", 3);
                // Loads a one-element array from the Resources path robotto_hit1.
                s.CLIP_HIT = Clips("robotto_hit");
                // The child gets a ParticleSystem first, then the FocusLinesEffect component.
                s.FocusLinesEffect = Child<FocusLinesEffect>(s, "FocusLinesEffect", typeof(ParticleSystem));
            });
            Screen<BattleSelectionScreen>("menu_battle_selection", true, delegate (BattleSelectionScreen s)
            {
                // Child<RectTransform> fetches the child's own transform instead of adding a
                // component; only its GameObject is kept.
                s.Content = Child<RectTransform>(s, "Content").gameObject;
            });
            Screen<BoxesScreen>("menu_boxes", true, null);
            Screen<DicesScreen>("menu_dices", false, null);
            Screen<DiceFusionScreen>("menu_dice_fusion", true, null);
            Screen<EpisodeSelectionScreen>("menu_episode_selection", true, null);
            Screen<PlayerProfileScreen>("menu_player_profile", true, null);
            Screen<SettingsScreen>("menu_settings", true, null);
            Screen<SettingsCalibrationScreen>("menu_settings_calibration", true, null);
            Screen<SettingsQuality>("menu_settings_quality", true, null);
            // Two balloons, Balloon1 and Balloon2; the tutorial screen below is built the same
            // way.
            Screen<ComicScreen>("comic", false, delegate (ComicScreen s) { s.Balloons = Children<Balloon>(s, "Balloon", 2); });
            Screen<TutorialScreen>("tutorial", false, delegate (TutorialScreen s) { s.Balloons = Children<Balloon>(s, "Balloon", 2); });
            Screen<TutorialsScreen>("menu_tutorials", true, null);
            Screen<RewardVideoAdScreen>("reward_video_ad", false, null);
            Screen<VideoAdScreen>("video_ad", false, null);
            Screen<CreditsScreen>("credits", false, null);
            Screen<ShopScreen>("menu_shop", true, delegate (ShopScreen s)
            {
                // Built by the same helper as the merchant prefab, then moved under the screen;
                // SetParent with false keeps its local position, rotation and scale.
                s.ShopKeeper = ShopKeeper("merchant");
                s.ShopKeeper.transform.SetParent(s.transform, false);
                s.Carusel = Child<ItemsCarusel>(s, "Carusel");
                // Each item is a child named after its box, and its ItemName is that same name,
                // e.g. child small_box with ItemName small_box.
                foreach (string box in new string[] { "small_box", "large_box", "mega_box" })
                {
                    Child<CaruselItem>(s.Carusel, box).ItemName = box;
                }
            });

            // Prefabs that the scenes refer to, where Resources.Load finds them.
            Engine.RegisterPrefab("Transitions/FadeBlack", delegate { return Make("FadeBlack", typeof(Image), typeof(FadeBlackTransition)); });
            Engine.RegisterPrefab("Transitions/FadeWhite", delegate { return Make("FadeWhite", typeof(Image), typeof(FadeWhiteTransition)); });
            Engine.RegisterPrefab("Transitions/CurtainVertical", delegate { return Make("CurtainVertical", typeof(CurtainVerticalTransition)); });
            Engine.RegisterPrefab("Transitions/CurtainHorizontal", delegate { return Make("CurtainHorizontal", typeof(CurtainHorizontalTransition)); });
            // Each load of this path builds a fresh shopkeeper with Id merchant.
            Engine.RegisterPrefab("Shopkeepers/merchant/prefab", delegate { return ShopKeeper("merchant").gameObject; });
            // One pooled prefab per BattleFxManager field, registered under Effects/ plus the
            // field name.
            foreach (string name in DamageTextEffects)
            {
                Effect(name, typeof(DamageTextEffect));
            }
            foreach (string name in HitEffects)
            {
                Effect(name, typeof(HitEffect));
            }
            // These two paths are loaded by Character, for the player's super attack and for the
            // mummy's cut target.
            Effect("SuperAttackEffect", typeof(SuperAttackEffect));
            Effect("CutEffect", typeof(CutEffect));
            // Registers one prefab per character under Characters/<id>/behaviour.
            Characters();
        }

        /// <summary>
        /// One root object per manager, each named after its type by Add&lt;T&gt;().
        /// </summary>
        private static void Core()
        {
            Add<GameManager>();
            Add<ProgressManager>();
            Add<ScreensManager>();
            // Resources.Load finds the transition prefabs registered in RegisterAll; the array is
            // in the order FadeBlack, FadeWhite, CurtainVertical, CurtainHorizontal, so index 0 is
            // FadeBlack.
            Add<ScreenTransitionManager>().TransitionsPrefabs = new GameObject[]
            {
                Resources.Load<GameObject>("Transitions/FadeBlack"),
                Resources.Load<GameObject>("Transitions/FadeWhite"),
                Resources.Load<GameObject>("Transitions/CurtainVertical"),
                Resources.Load<GameObject>("Transitions/CurtainHorizontal")
            };
            Add<SoundManager>();
            Add<MessageManager>();
            Add<AdManager>();
            QualityManager quality = Add<QualityManager>();
            // The FPS text is a child of the Canvas child, not of the manager itself.
            quality.Canvas = Child<Canvas>(quality, "Canvas").gameObject;
            quality.FpsText = Child<Text>(quality.Canvas.transform, "FpsText");
            Add<LogManager>();
        }

        private static void BattleCore()
        {
            // The MainCamera tag is the one Unity's Camera.main looks up.
            Make("MainCamera", typeof(Camera), typeof(ShakeIt), typeof(MainCamera)).tag = "MainCamera";

            BattleFxManager fx = Add<BattleFxManager>();
            fx.CLIP_HIT = Clips("hit");
            fx.CLIP_HIT_DEFENDED = Clips("hit_defended");
            fx.CLIP_CRITICAL_HIT = Clips("critical_hit");
            fx.CLIP_SUPER_CRITICAL_HIT = Clips("super_critical_hit");
            fx.FocusLinesEffect = Child<FocusLinesEffect>(fx, "FocusLinesEffect", typeof(ParticleSystem));
            // These fields are not public, so each is set through Serialized with the prefab of
            // the same name under Effects/.
            foreach (string field in DamageTextEffects)
            {
                Serialized(fx, field, Resources.Load<GameObject>("Effects/" + field));
            }
            foreach (string field in HitEffects)
            {
                Serialized(fx, field, Resources.Load<GameObject>("Effects/" + field));
            }

            BattleManager battle = Add<BattleManager>();
            battle.BtnAttackAction = Add<ButtonSelectAttack>("BtnAttackAction", typeof(Button));
            battle.BtnDefendAction = Add<ButtonSelectDefens>("BtnDefendAction", typeof(Button));
            battle.BtnShopAction = Add<ButtonSelectShop>("BtnShopAction", typeof(Button));
            // Only the player's status is flagged; OpponentStatus keeps IsPlayer at its default
            // false, and the powerups below follow the same pattern.
            CharacterStatus playerStatus = Add<CharacterStatus>("PlayerStatus");
            playerStatus.IsPlayer = true;
            battle.PlayerStatus = playerStatus;
            battle.OpponentStatus = Add<CharacterStatus>("OpponentStatus");
            battle.PlayerStatusBar = Add<PlayerStatusBar>("PlayerStatusBar");
            PlayerPowerups playerPowerups = Add<PlayerPowerups>("PlayerStatusPowerups");
            playerPowerups.IsPlayer = true;
            battle.PlayerStatusPowerups = playerPowerups;
            battle.OpponentStatusPowerups = Add<PlayerPowerups>("OpponentStatusPowerups");
            battle.ShopControls = Add<ShopElement>("ShopControls");
            // The balloon goes on a bare object, with its DialogText child added by DialogBalloon.
            battle.ShopDialogBalloon = DialogBalloon(Make("ShopDialogBalloon"));
            battle.ShopItems = Add<ShopItemsCarusel>("ShopItems");
            // DiceThrow gives each throw animation six slots, DiceSlot1 to DiceSlot6.
            battle.PlayerDiceThrowAnimation = DiceThrow(Add<PlayerDiceThrowAnimation>("PlayerDiceThrowAnimation"));
            battle.OpponentDiceThrowAnimation = DiceThrow(Add<OpponentDiceThrowAnimation>("OpponentDiceThrowAnimation"));
            battle.DiceThrowResultsControls = Add<DiceThrowResultsUi>("DiceThrowResultsControls");
            battle.PlayerDiceThrowResults = Add<DiceThrowResults>("PlayerDiceThrowResults");
            ShowDiceThrowResults results = Add<ShowDiceThrowResults>("DiceThrowResults");
            // Six dice children, Dice1 to Dice6.
            results.Dices3d = Children<Dice3d>(results, "Dice", 6);
            battle.DiceThrowResults = results;
            DiceDesiredValue desired = Add<DiceDesiredValue>("DiceDesiredValue");
            // Six options, Desired1 to Desired6, each carrying an Image beside its selectable.
            desired.Options = Children<DesiredDiceValueSelectable>(desired, "Desired", 6, typeof(Image));
            for (int i = 0; i < desired.Options.Length; i++)
            {
                // Option i gets (DiceValue)i, so Desired1 holds (DiceValue)0 and Desired6 holds
                // (DiceValue)5.
                desired.Options[i].Value = (DiceValue)i;
            }
            battle.DiceDesiredValue = desired;
            battle.JudgmentClock = Add<JudgmentClock>("JudgmentClock");
            FromToDiceValue fromTo = Add<FromToDiceValue>("FromToDiceValue");
            // Six sprites from the Resources paths dice_value1 to dice_value6.
            Serialized(fromTo, "_diceValueSprites", Assets<Sprite>("dice_value", 6));
            battle.FromToDiceValue = fromTo;
            battle.Timer = Add<TimerElement>("Timer");
            // Activator puts a Button on the element's own object, for each of the three buttons.
            battle.BtnUseSpecialAttack = Activator(Add<SpecialAttackActivatorButton>("BtnUseSpecialAttack"));
            battle.BtnUsePotion = Activator(Add<PotionActivatorButton>("BtnUsePotion"));
            battle.BtnUseShield = Activator(Add<ShieldActivatorButton>("BtnUseShield"));
        }

        // The scene of the asset bundle just downloaded, a comic: its scripts and frames.
        private static void BundleComic()
        {
            // The same path is opened as a bundle and then listed as a folder, so the frame files
            // are searched for inside it.
            string folder = Engine.LastLoadedBundle;
            AssetBundle bundle = AssetBundle.LoadFromFile(folder);
            Comic comic = Add<Comic>();
            comic.ScriptEN = bundle.LoadAsset<TextAsset>("script_en");
            comic.ScriptPL = bundle.LoadAsset<TextAsset>("script_pl");
            // Only files named frame_* become frames; with no such file the comic gets an empty
            // frame array.
            string[] frames = Directory.GetFiles(folder, "frame_*");
            // Ordinal sort compares character by character, so frame_10 comes before frame_2
            // unless the numbers are zero-padded.
            Array.Sort(frames, StringComparer.Ordinal);
            comic.Frames = new Sprite[frames.Length];
            for (int i = 0; i < frames.Length; i++)
            {
                // Each frame is loaded by its file name without extension, e.g. frame_01.png
                // becomes the asset frame_01.
                comic.Frames[i] = bundle.LoadAsset<Sprite>(Path.GetFileNameWithoutExtension(frames[i]));
            }
        }

        // Each character of the configuration (Characters/<id>/behaviour): its behaviour, attack and defence (see the configuration's opponents).
        private static void Characters()
        {
            // The player has only its behaviour; for MegaLeader and MadScientist the first two
            // actions must be the standard and then the special attack, because Character reads
            // them as actions[0] and actions[1].
            Character("DiceRanger", typeof(PlayerBehaviour));
            Character("00_0_00", typeof(OpponentBehaviour), typeof(OpponentAttack), typeof(OpponentDefense));
            Character("00_0_01", typeof(OpponentBehaviour), typeof(FatGuyAttack), typeof(FatGuyDefense));
            Character("00_0_02", typeof(OpponentBehaviour), typeof(MasterOfPuppetsAttack), typeof(MasterOfPuppetsDefense));
            Character("01_0_01", typeof(OpponentBehaviour), typeof(TetrahedronAttack), typeof(TetrahedronDefense));
            Character("00_0_03", typeof(MegaLeaderBehaviour), typeof(OpponentAttack), typeof(MegaLeaderAttack), typeof(MegaLeaderDefense));
            Character("01_0_00", typeof(MadScientistBehaviour), typeof(OpponentAttack), typeof(MadScientistAttack), typeof(OpponentDefense));
            Character("01_0_02", typeof(OpponentBehaviour), typeof(FakeDiceBreakerAttack), typeof(FakeDiceBreakerDefense));
            Character("01_0_03", typeof(OpponentBehaviour), typeof(DiceBreakerGirlAttack), typeof(OpponentDefense));
        }

        /// <summary>
        /// The recipe adds the action components first and the behaviour last, then wires only the
        /// parts that the behaviour's type or the present components call for.
        /// </summary>
        private static void Character(string id, Type behaviour, params Type[] actions)
        {
            Engine.RegisterPrefab("Characters/" + id + "/behaviour", delegate
            {
                GameObject go = Make(id, actions);
                AvatarBaseBehaviour avatar = (AvatarBaseBehaviour)go.AddComponent(behaviour);
                // No damage indicators are built, so the field holds an empty array rather than
                // null.
                avatar.DamageIndicators = new DamageLevelIndicator[0];

                PlayerBehaviour player = avatar as PlayerBehaviour;
                if (player != null)
                {
                    player.SuperAttackEffectPrefab = Resources.Load<GameObject>("Effects/SuperAttackEffect");
                }
                MegaLeaderBehaviour megaLeader = avatar as MegaLeaderBehaviour;
                MadScientistBehaviour madScientist = avatar as MadScientistBehaviour;
                if (megaLeader != null)
                {
                    // Here actions[0] is OpponentAttack and actions[1] MegaLeaderAttack, per the
                    // list in Characters.
                    megaLeader.StandardAttack = (OpponentAttack)go.GetComponent(actions[0]);
                    megaLeader.SpecialAttack = (OpponentAttack)go.GetComponent(actions[1]);
                    go.GetComponent<MegaLeaderDefense>().Wall = Child<LivingWall>(avatar, "Wall", typeof(Animator));
                }
                if (madScientist != null)
                {
                    madScientist.StandardAttack = (OpponentAttack)go.GetComponent(actions[0]);
                    madScientist.SpecialAttack = (OpponentAttack)go.GetComponent(actions[1]);
                    go.GetComponent<MadScientistAttack>().Rocket = Child<Rocket>(avatar, "Rocket", typeof(Collider2D));
                }
                // The mummy is recognised by its defence component, since its behaviour is the
                // plain OpponentBehaviour.
                FakeDiceBreakerDefense mummy = go.GetComponent<FakeDiceBreakerDefense>();
                if (mummy != null)
                {
                    mummy.FakeDiceBreakerBehaviour = (OpponentBehaviour)avatar;
                    mummy.CLIP_SWIPE_CUT = Clips("swipe_cut");
                    mummy.MummyCutTarget = Child<CutTarget>(avatar, "MummyCutTarget");
                    mummy.MummyCutTarget.CutEffectPrefab = Resources.Load<GameObject>("Effects/CutEffect");
                    BandageTentacles tentacles = Child<BandageTentacles>(avatar, "Tentacles");
                    // Four tentacles, each under its own pivot: Pivot1/Tentacle1 to
                    // Pivot4/Tentacle4.
                    tentacles.Tentacles = new BandageTentacle[4];
                    for (int i = 0; i < tentacles.Tentacles.Length; i++)
                    {
                        Transform pivot = Child<Transform>(tentacles, "Pivot" + (i + 1));
                        tentacles.Tentacles[i] = Child<BandageTentacle>(pivot, "Tentacle" + (i + 1), typeof(Animator), typeof(Collider2D));
                        // The clips: idle begins with OnBeginIdleState, the attack hits the player unless the tentacle is tapped first.
                        Animator animator = tentacles.Tentacles[i].GetComponent<Animator>();
                        Engine.DeclareState(animator, null, 1f, "OnBeginIdleState", 0f);
                        Engine.DeclareState(animator, "ATTACK", 2f, "OnPlayerHit", 1f);
                        Engine.DeclareState(animator, "HIT", 0.5f, null, 0f);
                    }
                    go.GetComponent<FakeDiceBreakerAttack>().Tentacles = tentacles;
                }
                // Only the character whose actions include DiceBreakerGirlAttack gets the fireball
                // and mega blast children.
                DiceBreakerGirlAttack girl = go.GetComponent<DiceBreakerGirlAttack>();
                if (girl != null)
                {
                    girl.FireballsAttack = Child<FireballsAttack>(avatar, "FireballsAttack");
                    Fireballs(girl.FireballsAttack);
                    girl.FireballsAttack.Ammo = Child<FireballAmmo>(girl.FireballsAttack, "Ammo");
                    // The private _cellFills gets four Images, Cell1 to Cell4, under the Ammo
                    // child.
                    Serialized(girl.FireballsAttack.Ammo, "_cellFills", Children<Image>(girl.FireballsAttack.Ammo, "Cell", 4));
                    girl.MegaBlastAttack = Child<MegaBlastAttack>(avatar, "MegaBlastAttack", typeof(Animator), typeof(Collider2D), typeof(ShakeIt));
                }
                return go;
            });
        }

        // The fireballs fly between the opponent's side (y 8) and the player's (y -7); whichever reaches the other side's FireballKiller hits.
        private static void Fireballs(FireballsAttack attack)
        {
            attack.PlayerFireballPrefab = Fireball("PlayerFireball", true);
            attack.OpponentFireballPrefab = Fireball("OpponentFireball", false);
            // MinPosition and MaxPosition span x from -3 to 3 on the line y 8.
            attack.MinPosition = new Vector3(-3f, 8f, 0f);
            attack.MaxPosition = new Vector3(3f, 8f, 0f);
            attack.PlayerEmissionPositionY = -7f;
            // One killer at y 10, just past the opponent's line at 8, and one at y -9, just past
            // the player's emission at -7; each is 20 wide and 1 high, and both are children of
            // the attack.
            foreach (float y in new float[] { 10f, -9f })
            {
                BoxCollider2D killer = Child<BoxCollider2D>(attack, "FireballKiller");
                killer.size = new Vector2(20f, 1f);
                killer.transform.localPosition = new Vector3(0f, y, 0f);
                killer.gameObject.tag = "FireballKiller";
            }
        }

        /// <summary>
        /// The object's name and tag are the same string, PlayerFireball or OpponentFireball; its
        /// collider is a trigger, so it reports overlaps without pushing other bodies.
        /// </summary>
        private static GameObject Fireball(string tag, bool player)
        {
            GameObject go = Make(tag, typeof(CircleCollider2D));
            go.tag = tag;
            go.GetComponent<CircleCollider2D>().isTrigger = true;
            go.AddComponent<Fireball>().IsPlayerFireball = player;
            return go;
        }

        // A pooled effect's prefab (Resources path Effects/NAME): its clip returns it to its pool when it ends.
        private static void Effect(string name, Type effect)
        {
            Engine.RegisterPrefab("Effects/" + name, delegate
            {
                GameObject go = Make(name, typeof(Animator), effect);
                Engine.DeclareState(go.GetComponent<Animator>(), null, 0.5f, "ReturnToPool", 0.5f);
                // Only damage text effects get their Animator reference set; other effect types
                // come back as built.
                DamageTextEffect text = go.GetComponent<DamageTextEffect>();
                if (text != null)
                {
                    text._Animator = go.GetComponent<Animator>();
                }
                return go;
            });
        }

        /// <summary>
        /// The NavigationBar, when asked for, is added before the screen; setup runs once the
        /// screen component exists, and null means nothing to set.
        /// </summary>
        private static void Screen<T>(string scene, bool navigationBar, Action<T> setup) where T : GameScreen
        {
            Engine.RegisterScene(scene, delegate
            {
                if (navigationBar)
                {
                    Add<NavigationBar>();
                }
                T screen = Add<T>();
                if (setup != null)
                {
                    setup(screen);
                }
            });
        }

        /// <summary>
        /// Builds a root named ShopKeeper with a Balloon child; used by both the shop screen and
        /// the merchant prefab.
        /// </summary>
        private static ShopKeeperController ShopKeeper(string id)
        {
            ShopKeeperController shopKeeper = Add<ShopKeeperController>("ShopKeeper");
            shopKeeper.Id = id;
            shopKeeper.Balloon = DialogBalloon(Child<RectTransform>(shopKeeper, "Balloon").gameObject);
            return shopKeeper;
        }

        // A balloon whose text is revealed letter by letter.
        private static DialogBalloon DialogBalloon(GameObject go)
        {
            DialogBalloon balloon = go.AddComponent<DialogBalloon>();
            // The text child carries a TextReveal beside its Text.
            balloon.DialogText = Child<Text>(balloon, "DialogText", typeof(TextReveal));
            return balloon;
        }

        private static T DiceThrow<T>(T animation) where T : DiceThrowAnimationBase
        {
            // _diceSlots is set through Serialized, which finds it on whichever class in the
            // hierarchy declares it.
            Serialized(animation, "_diceSlots", Children<Transform>(animation, "DiceSlot", 6));
            return animation;
        }

        // The button is on the element itself, so that the screen shows it by the element's name.
        private static T Activator<T>(T button) where T : ActivatorButton
        {
            button.Button = button.gameObject.AddComponent<Button>();
            return button;
        }

        /// <summary>
        /// Components are added in the order given; with none, the object has only its transform.
        /// </summary>
        private static GameObject Make(string name, params Type[] components)
        {
            GameObject go = new GameObject(name);
            foreach (Type type in components)
            {
                go.AddComponent(type);
            }
            return go;
        }

        private static T Add<T>() where T : Component
        {
            return Add<T>(typeof(T).Name);
        }

        private static T Add<T>(string name, params Type[] with) where T : Component
        {
            // The named object gets the extra types first and T last.
            return Make(name, with).AddComponent<T>();
        }

        private static T Child<T>(Component parent, string name, params Type[] with) where T : Component
        {
            GameObject go = Make(name, with);
            go.transform.SetParent(parent.transform, false);
            // Transform types are fetched rather than added, because every GameObject already has
            // one; any other T is added after the extra types.
            return typeof(T) == typeof(Transform) || typeof(T) == typeof(RectTransform) ? go.GetComponent<T>() : go.AddComponent<T>();
        }

        private static T[] Children<T>(Component parent, string name, int count, params Type[] with) where T : Component
        {
            T[] children = new T[count];
            for (int i = 0; i < count; i++)
            {
                // Names are numbered from 1, e.g. "Cell" with count 4 gives Cell1 to Cell4.
                children[i] = Child<T>(parent, name + (i + 1), with);
            }
            return children;
        }

        private static AudioClip[] Clips(string name)
        {
            // A one-element array from name plus 1, e.g. "hit" loads hit1.
            return Assets<AudioClip>(name, 1);
        }

        private static T[] Assets<T>(string name, int count) where T : UnityEngine.Object
        {
            T[] assets = new T[count];
            for (int i = 0; i < count; i++)
            {
                // A path with no asset leaves null in that slot, as Resources.Load returns null
                // when nothing is found.
                assets[i] = Resources.Load<T>(name + (i + 1));
            }
            return assets;
        }

        // A serialized field that is not public, set as Unity sets it from the scene.
        private static void Serialized(object target, string field, object value)
        {
            FieldInfo info = null;
            // Starts at the runtime type and walks up the base types; DeclaredOnly makes each step
            // look only at that type's own private fields, so the field is found on the class that
            // declares it. A name no class declares walks past the root type and throws, so every
            // name passed here must exist.
            for (Type type = target.GetType(); info == null; type = type.BaseType)
            {
                info = type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
            }
            info.SetValue(target, value);
        }
    }
}
