// Stand-in for the Unity player: the Lobby scene, built as its scene file would hold it. UILobbyManager on the root,
// with what its scripts look up: the mode screens (the mode select screen with a SelectMode button per mode, the stage
// map with a stage spot per StageMapTable row), each panel's object with a DerivedPanel of its PanelType and the helper
// that drives it, the buttons that send each handler its message, the grids (UIGrid under a UIDraggablePanel) with the
// slot prefabs they instantiate, each carrying its slot helper, arrays sized as the code indexes them, and the root
// managers the scripts find (UIBusyMark, UILobby_Common_Message, UIDialogSceneControl, StageFriendManager, ...).
// Objects are named after the fields and handlers that reach them, so that a tap can name them: "Panel_Mail",
// "Button_RewardMailAll", ... As loading the scene file would, every serialized array the scene leaves unset is
// empty, every serialized plain class is made, and the still-empty serialized fields get blank placeholders
// (SceneFiller). The panels' DerivedPanels wake last, so that what is under them wakes before they hide themselves.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using static UnityPlayer.SceneParts;
using Object = UnityEngine.Object;
using PanelType = PanelManager.PanelType;
using eModeType = Shared.CGameDefine.eModeType;

namespace UnityPlayer
{
	public static class LobbyScene
	{
		// The panels made by the build, given their DerivedPanel once everything under them is made.
		static readonly List<KeyValuePair<GameObject, PanelType>> s_panels = new List<KeyValuePair<GameObject, PanelType>>();
		static readonly List<GameObject> s_roots = new List<GameObject>();

		/// <summary>The Lobby scene.</summary>
		public static void Build()
		{
			s_panels.Clear();
			s_roots.Clear();

			GameObject root = Root("UILobbyManager");
			UILobbyManager manager = root.AddComponent<UILobbyManager>();
			BuildManagers(root, manager);
			BuildMessages(root, manager);
			BuildModes(root, manager);
			BuildTop(root, manager);
			BuildMainButtons(root, manager);
			BuildMail(root, manager);
			BuildFriend(root, manager);
			BuildShop(root, manager);
			BuildStageMap(root, manager);
			BuildStageInfo(root, manager);
			BuildStageTip(root, manager);
			BuildGateway(root, manager);
			BuildReady(root, manager);
			BuildJetpackMovie(root, manager);
			BuildSelector(root, manager);
			BuildLevelUp(root, manager);
			BuildTeamSkill(root, manager);
			BuildLoading(root, manager);
			BuildReward(root, manager);
			BuildPackages(root, manager);
			DialogScene.Build();
			BuildQuest(root, manager);
			BuildDailyEvent(root, manager);
			BuildNewDailyEvent(root, manager);
			BuildRoulette(root, manager);
			BuildRanking(root, manager);
			BuildWorldChallenge(root, manager);
			BuildPastWorldChallenge(root, manager);
			BuildOption(root, manager);
			BuildNoticeWindow(root, manager);
			BuildTutorial(root, manager);
			BuildAccount(root, manager);

			foreach (GameObject go in s_roots)
			{
				Serialized(go);
				SceneFiller.Fill(go);
			}
			foreach (KeyValuePair<GameObject, PanelType> panel in s_panels)
				panel.Key.AddComponent<DerivedPanel>().type = panel.Value;

			Shared.CUserData user = NetManager.Instance.UserData;
			if (user != null)
				Console.WriteLine("[player] lobby: team '" + user.TeamName + "', level " + user.Level + ", gold " + user.Money + ", cash " + user.Cash + ", hearts " + user.Heart);
		}

		// ----- parts -----

		static GameObject Root(string name)
		{
			GameObject go = new GameObject(name);
			s_roots.Add(go);
			return go;
		}

		static T Add<T>(GameObject parent, string name) where T : Component
		{
			return Child(parent, name).AddComponent<T>();
		}

		// A panel's object: it gets its DerivedPanel of the type once the scene is made.
		static GameObject Panel(GameObject parent, string name, PanelType type)
		{
			GameObject go = Child(parent, name);
			s_panels.Add(new KeyValuePair<GameObject, PanelType>(go, type));
			return go;
		}

		// A button whose click a script hears through its own listener (UIEventListener) or OnClick.
		static GameObject Touch(GameObject parent, string name)
		{
			return Button(parent, name, null, null);
		}

		static GameObject[] Objects(GameObject parent, string name, int count)
		{
			GameObject[] list = new GameObject[count];
			for (int i = 0; i < count; ++i)
				list[i] = Child(parent, name + (i + 1));
			return list;
		}

		static T[] Components<T>(GameObject parent, string name, int count) where T : Component
		{
			T[] list = new T[count];
			for (int i = 0; i < count; ++i)
				list[i] = Add<T>(parent, name + (i + 1));
			return list;
		}

		// A grid (UIGrid, with its script) under a draggable panel.
		static GameObject Grid(GameObject parent, string name, out UIDraggablePanel drag)
		{
			GameObject dragObject = Child(parent, "DragPanel_" + name);
			dragObject.AddComponent<UIPanel>();
			drag = dragObject.AddComponent<UIDraggablePanel>();
			GameObject grid = Child(dragObject, "Grid_" + name);
			grid.AddComponent<UIGrid>();
			return grid;
		}

		// A prefab (an asset, not in the scene): made by the build, filled as its asset file would be.
		static GameObject Prefab(string name, Action<GameObject> build)
		{
			return Asset(() =>
			{
				GameObject go = new GameObject(name);
				build(go);
				Serialized(go);
				SceneFiller.Fill(go);
				return go;
			});
		}

		// What Unity's loading gives the serialized fields the scene leaves unset: an empty array or list, and a made
		// instance of a serializable plain class (whose own fields are then given the same).
		static void Serialized(GameObject root)
		{
			foreach (Component c in root.GetComponentsInChildren<Component>(true))
				if (c is MonoBehaviour)
					Serialized(c, 4);
		}

		static void Serialized(object target, int depth)
		{
			if (depth <= 0)
				return;
			Assembly game = typeof(GameState).Assembly;
			for (Type t = target.GetType(); t != null && t.Assembly == game; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsNotSerialized || f.IsDefined(typeof(HideInInspector), false) || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
						continue;
					Type ft = f.FieldType;
					object value = f.GetValue(target);
					if (value == null && ft.IsArray)
						f.SetValue(target, Array.CreateInstance(ft.GetElementType(), 0));
					else if (value == null && ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
						f.SetValue(target, Activator.CreateInstance(ft));
					else if (ft.IsClass && ft.Assembly == game && !typeof(Object).IsAssignableFrom(ft) && ft.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(ft))
					{
						if (value == null && ft.GetConstructor(Type.EmptyTypes) != null)
						{
							value = Activator.CreateInstance(ft);
							f.SetValue(target, value);
						}
						if (value != null)
							Serialized(value, depth - 1);
					}
				}
			}
		}

		// ----- root managers -----

		static void BuildManagers(GameObject root, UILobbyManager manager)
		{
			manager.m_Camera = Add<Camera>(root, "Camera");
			manager.m_panelBG = Add<UIPanel>(root, "Panel_BG");
			manager.m_panelBG.alpha = 0.0f;
			manager.m_soundBox = new UINewLobby_SoundBox();
			manager.m_uiLobbyTutorial = new UINewLobby_Tutorial();
			manager.m_uiStageMapManager = new UINewLobby_StageMapManager();

			// The drag area over the mode screens; a touch on empty space closes the stage friends' slots.
			GameObject drag = Child(root, "MainCamera_Drag");
			manager.m_mainCameraDragPanelContents = drag.AddComponent<UIDragPanelContents>();
			manager.m_mainCameraBoxCollider = drag.AddComponent<BoxCollider>();
			manager.m_mainCameraEmptySpaceTouch = drag.AddComponent<UIButtonMessage>();
			manager.m_mainCameraEmptySpaceTouch.target = root;
			manager.m_mainCameraEmptySpaceTouch.functionName = "EmptySpaceTouch";

			// The boxes that take the touches while the game plays its effects.
			manager.m_ControlBox_UI = Child(root, "ControlBox_UI");
			manager.m_ControlBox_UI.AddComponent<BoxCollider>();
			manager.m_ControlBox_PlugIn = Child(root, "ControlBox_PlugIn");
			manager.m_ControlBox_PlugIn.AddComponent<BoxCollider>();
			manager.m_ControlBox_PlugIn.SetActive(false);

			UIBusyMark busyMark = Root("UIBusyMark").AddComponent<UIBusyMark>();
			busyMark.m_busyMark = Add<TweenAlpha>(busyMark.gameObject, "BusyMark");
			busyMark.m_busyMarkLabel = Label(busyMark.m_busyMark.gameObject, "Label", "");

			// The message window of the Start scene stays for the whole game (DontDestroyOnLoad); the Lobby holds one
			// when it was not loaded after the Start scene.
			if (Object.FindObjectOfType<UIModalControl>() == null)
			{
				UIModalControl modal = Root("UIModalControl").AddComponent<UIModalControl>();
				modal.m_goModal = Child(modal.gameObject, "Modal");
				modal.m_labelText = Label(modal.m_goModal, "Label_Text", "");
				modal.m_goButtonOK = Button(modal.m_goModal, "Button_OK", null, null);
				modal.m_goButtonYes = Button(modal.m_goModal, "Button_Yes", null, null);
				modal.m_goButtonNo = Button(modal.m_goModal, "Button_No", null, null);
			}

			Root("UILobby_Common_Message").AddComponent<UILobby_Common_Message>();
			UICommon_Tooltip tooltip = Root("UICommon_Tooltip").AddComponent<UICommon_Tooltip>();
			tooltip.m_panel = tooltip.gameObject.AddComponent<UIPanel>();
			tooltip.m_panel.alpha = 0.0f;
			tooltip.m_tweenAlpha = tooltip.gameObject.AddComponent<TweenAlpha>();
			tooltip.m_tweenAlpha.enabled = false;
			tooltip.m_labelTip = Label(tooltip.gameObject, "Label_Tip", "");

			// The friends shown on the stage map (a slot of friends per stage).
			StageFriendManager stageFriends = Root("StageFriendManager").AddComponent<StageFriendManager>();
			stageFriends.m_Prefab = Prefab("StageFriends", go =>
			{
				StageFriends slot = go.AddComponent<StageFriends>();
				slot.m_LimitSlotCount = 3;
				slot.m_Position = new Vector3(0.0f, 60.0f, 0.0f);
				// A friend's avatar: a tap opens the present panel for the friend (the slots' row first when there are more).
				slot.m_Prefab = Prefab("StageFriend", friend =>
				{
					friend.AddComponent<BoxCollider>();
					friend.AddComponent<UIButtonMessage>().functionName = "Activate";
					StageFriend avatar = friend.AddComponent<StageFriend>();
					avatar.m_Interval = new Vector3(40.0f, 0.0f, 0.0f);
					avatar.m_Background = Add<UISprite>(friend, "Sprite_Background");
					avatar.m_Icon = Add<UISprite>(friend, "Sprite_Icon");
					avatar.m_TweenPosition = friend.AddComponent<TweenPosition>();
					avatar.m_TweenPosition.enabled = false;
					avatar.m_Texture = Child(friend, "Texture");
					friend.AddComponent<SNSTexture>().m_Texture = avatar.m_Texture.AddComponent<UITexture>();
				});
			});
		}

		// ----- messages: the popup, the centre popup, the message window (buy / yes-no) and the no-withdrawal window -----

		static void BuildMessages(GameObject root, UILobbyManager manager)
		{
			GameObject go = Child(root, "Message");
			UINewLobby_Message_Type message = new UINewLobby_Message_Type();
			manager.m_uiNewMessage = new UINewLobby_Message { m_message = message };
			message.m_soundBox = new UINewLobby_Message_SoundBox();
			message.m_panelBackground = Add<UIPanel>(go, "Panel_Background");
			message.m_panelBackground.alpha = 0.0f;

			message.m_panelPopup = Add<UIPanel>(go, "Panel_Popup");
			message.m_popupMessage = Label(message.m_panelPopup.gameObject, "Label_PopupMessage", "");
			message.m_panelCenterPopup = Add<UIPanel>(go, "Panel_CenterPopup");
			message.m_panelCenterPopup.alpha = 0.0f;
			message.m_CenterPopupMessage = Label(message.m_panelCenterPopup.gameObject, "Label_CenterPopupMessage", "");

			GameObject panel = Child(go, "Panel_Message");
			message.m_panelMessage = panel.AddComponent<UIPanel>();
			message.m_panelMessage.alpha = 0.0f;
			message.m_IconMessage = Child(panel, "IconMessage");
			message.m_spriteMessage = Add<UISprite>(message.m_IconMessage, "Sprite_Message");
			message.m_labelIcon = Label(message.m_IconMessage, "Label_Icon", "");
			message.m_NormalMessage = Child(panel, "NormalMessage");
			message.m_labelNormalMessage = Label(message.m_NormalMessage, "Label_NormalMessage", "");
			// OK: the price (icon) or the plain label; Cancel; Yes and No
			message.m_ButtonOk = Button(panel, "Button_Ok", null, null);
			message.m_message = message.m_ButtonOk.AddComponent<UIButtonMessage>();
			message.m_ButtonMessageOk = message.m_ButtonOk.AddComponent<UIButtonMessage>();
			message.m_buttonIcon = Child(message.m_ButtonOk, "ButtonIcon");
			message.m_spriteButton = Add<UISprite>(message.m_buttonIcon, "Sprite_Button");
			message.m_labelbutton = Label(message.m_buttonIcon, "Label_Button", "");
			message.m_labelbuttonPrice = Label(message.m_buttonIcon, "Label_ButtonPrice", "");
			message.m_buttonNormal = Child(message.m_ButtonOk, "ButtonNormal");
			message.m_labelNormalbutton = Label(message.m_buttonNormal, "Label_NormalButton", "");
			message.m_ButtonCancel = Button(panel, "Button_Cancel", null, null);
			message.m_buttonClose = message.m_ButtonCancel.AddComponent<UIButtonMessage>();
			message.m_ButtonYesNo = Child(panel, "ButtonYesNo");
			message.m_ButtonYes = Button(message.m_ButtonYesNo, "Button_Yes", null, null).AddComponent<UIButtonMessage>();
			message.m_ButtonNo = Button(message.m_ButtonYesNo, "Button_No", null, null).AddComponent<UIButtonMessage>();
			message.m_ButtonYesNo.SetActive(false);

			GameObject withdrawal = Child(go, "Panel_ShopWithdrawal");
			message.m_panelShopWithdrawal = withdrawal.AddComponent<UIPanel>();
			message.m_panelShopWithdrawal.alpha = 0.0f;
			message.m_labelBuyItem = Label(withdrawal, "Label_BuyItem", "");
			message.m_ButtonMessageBuy = Button(withdrawal, "Button_Buy", null, null).AddComponent<UIButtonMessage>();
			message.m_ButtonMessageNoBuy = Button(withdrawal, "Button_NoBuy", null, null).AddComponent<UIButtonMessage>();
			message.m_ButtonDetail = Button(withdrawal, "Button_Detail", null, null).AddComponent<UIButtonMessage>();

			manager.m_uiCommonMessage = Object.FindObjectOfType<UILobby_Common_Message>();
		}

		// ----- the mode screens -----

		// The mode select screen: a SelectMode button per mode, each with its notice icon, in a draggable panel.
		static void BuildModes(GameObject root, UILobbyManager manager)
		{
			GameObject select = Child(root, "Mode_Select");
			manager.m_modeUISelect = select;
			manager.m_dragPanelSelectMode = Add<UIDraggablePanel>(select, "DragPanel_SelectMode");
			UIPanel panel = manager.m_dragPanelSelectMode.gameObject.AddComponent<UIPanel>();
			panel.clipRange = new Vector4(0.0f, 0.0f, 960.0f, 640.0f);
			GameObject modes = manager.m_dragPanelSelectMode.gameObject;

			manager.m_noticeIcon = new UIActivateNoticeIcon[(int)(eModeType.UIMail + 1)];
			foreach (eModeType mode in new[] { eModeType.GameStage, eModeType.GameWeekRanking, eModeType.UIEnchant, eModeType.UIDailyQuest, eModeType.UIRoulette, eModeType.UIMail })
			{
				GameObject button = Button(modes, "Button_" + mode, null, null);
				button.AddComponent<SelectMode>().m_mode = mode;
				manager.m_noticeIcon[(int)mode] = Add<UIActivateNoticeIcon>(button, "NoticeIcon");
			}
			// The remaining time of the daily roulette, the daily quests and the week's ranking, on their buttons.
			GameObject roulette = manager.m_noticeIcon[(int)eModeType.UIRoulette].transform.parent.gameObject;
			manager.m_timeRoulette = Child(roulette, "TimeRoulette");
			manager.m_labelTimeRoulette = Label(manager.m_timeRoulette, "Label_TimeRoulette", "");
			GameObject quest = manager.m_noticeIcon[(int)eModeType.UIDailyQuest].transform.parent.gameObject;
			manager.m_timeDailyQuest = Child(quest, "TimeDailyQuest");
			manager.m_labelTimeDailyQuest = Label(manager.m_timeDailyQuest, "Label_TimeDailyQuest", "");
			GameObject ranking = manager.m_noticeIcon[(int)eModeType.GameWeekRanking].transform.parent.gameObject;
			manager.m_labelTimeWeekRanking = Label(ranking, "Label_TimeWeekRanking", "");

			// The arrows that point at a mode off the screen with news on it.
			manager.m_directNoticeFlag = new UIDirectNoticeFlag[0];
			Panel(root, "Panel_DirectNoticeLeft", PanelType.Lobby_SelectModeDirectNoticeLeft);
			Panel(root, "Panel_DirectNoticeRight", PanelType.Lobby_SelectModeDirectNoticeRight);
		}

		// ----- a: the top bar (team, level, exp, gold, cash, hearts and their timer, the lobby notice) -----

		static void BuildTop(GameObject root, UILobbyManager manager)
		{
			GameObject go = Child(root, "Top");
			go.AddComponent<UIPanel>();
			UINewLobby_Top_Helper top = go.AddComponent<UINewLobby_Top_Helper>();
			manager.m_uiTop = top;
			top.m_spriteHearts = Components<UISprite>(go, "Sprite_Heart", Shared.CGameDefine.DefaultHeart);
			top.m_labelHeartAddCount = Label(go, "Label_HeartCount", "");
			top.m_labelHeartChargeTime = Label(go, "Label_HeartChargeTime", "");
			top.m_labelGoldCount = Label(go, "Label_GoldCount", "");
			top.m_labelCashCount = Label(go, "Label_CashCount", "");
			ShopButton(go, "Button_Gold", Asset_Common.LobbyItemType.eGold);
			ShopButton(go, "Button_Cash", Asset_Common.LobbyItemType.eCash);
			ShopButton(go, "Button_Heart", Asset_Common.LobbyItemType.eHeart);

			GameObject level = Child(go, "TopBarLevel");
			UILobby_Top_TopBarLevel_Helper bar = level.AddComponent<UILobby_Top_TopBarLevel_Helper>();
			top.m_topBarLevelHelper = bar;
			bar.m_labelTeamName = Label(level, "Label_TeamName", "");
			bar.m_labelUserLevel = Label(level, "Label_UserLevel", "");
			bar.m_labelUserExp = Label(level, "Label_UserExp", "");
			bar.m_barUserExp = Add<UISprite>(level, "Sprite_UserExp");
			bar.m_gradeEmblem = Add<UISprite>(level, "Sprite_GradeEmblem");
			bar.m_LabelNumber = Label(level, "Label_Number", "");
			// The exp tip shown while the exp bar is pressed; the team name opens the team name panel when there is none.
			GameObject exp = Button(level, "Button_Exp", level, "OpenPanelTip");
			exp.GetComponent<UIButtonMessage>().trigger = UIButtonMessage.Trigger.OnPress;
			UIButtonMessage release = exp.AddComponent<UIButtonMessage>();
			release.target = level;
			release.functionName = "ClosePanelTip";
			release.trigger = UIButtonMessage.Trigger.OnRelease;
			bar.m_panelExp = Add<UIPanel>(level, "Panel_Exp");
			bar.m_tweenAlphaExp = bar.m_panelExp.gameObject.AddComponent<TweenAlpha>();
			bar.m_tweenAlphaExp.enabled = false;
			bar.m_labelExp = Label(bar.m_panelExp.gameObject, "Label_Exp", "");
			bar.m_labelSkill = Label(bar.m_panelExp.gameObject, "Label_Skill", "");
			Button(level, "Button_TeamName", level, "OpenCreateTeamName");

			// The lobby notice running across the top, clipped by its panel.
			top.m_goNormalNotice = Child(go, "NormalNotice");
			top.m_goMovingNotice = Child(go, "MovingNotice");
			top.m_panelLobbyNotice = Add<UIPanel>(top.m_goMovingNotice, "Panel_LobbyNotice");
			top.m_panelLobbyNotice.clipRange = new Vector4(0.0f, 0.0f, 400.0f, 40.0f);
			top.m_labelLobbyNotice = Label(top.m_panelLobbyNotice.gameObject, "Label_LobbyNotice", "");
		}

		// A button opening the shop at one of its tabs.
		static GameObject ShopButton(GameObject parent, string name, Asset_Common.LobbyItemType type)
		{
			GameObject button = Button(parent, name, null, null);
			button.AddComponent<MainShop_Open>().m_ShopType = type;
			return button;
		}

		// ----- a: the left buttons (event, sale, daily, new daily), the bottom right slide, the bottom left player -----

		static void BuildMainButtons(GameObject root, UILobbyManager manager)
		{
			GameObject left = Child(root, "Main_Button_TL");
			left.AddComponent<UIPanel>();
			UINewLobby_Main_Button_TL tl = left.AddComponent<UINewLobby_Main_Button_TL>();
			manager.m_uiMainButtonTL = tl;
			tl.m_LeftButton = new GameObject[(int)UINewLobby_Main_Button_TL.eLeftButton.Max];
			tl.m_Icon = new Transform[(int)UINewLobby_Main_Button_TL.eLeftButton.Max];
			string[] handlers = { "BtnEvent", "BtnSale", "BtnDaily", "BtnNewDaily" };
			UILabel[] times = new UILabel[handlers.Length];
			for (int i = 0; i < handlers.Length; ++i)
			{
				tl.m_LeftButton[i] = Button(left, "Button_" + handlers[i].Substring(3), left, handlers[i]);
				tl.m_Icon[i] = tl.m_LeftButton[i].transform.Find("Background");
				times[i] = Label(tl.m_LeftButton[i], "Label_Time", "");
			}
			tl.m_textTimeEvent = times[0];
			tl.m_textTimeSale = times[1];
			tl.m_textTimeDaily = times[2];
			tl.m_textTimeDailyNew = times[3];

			// The slide of the bottom right: options, notices, community, invite and the heart gift.
			GameObject right = Child(root, "Main_Button_BR");
			right.AddComponent<UIPanel>();
			UINewLobby_Main_Button_BR br = right.AddComponent<UINewLobby_Main_Button_BR>();
			manager.m_uiMainButtonBR = br;
			Button(right, "Button_Main", right, "BtnMain");
			br.m_goMainIconOn = Child(right, "MainIconOn");
			br.m_goMainIconOff = Child(right, "MainIconOff");
			br.m_ObjMainNew = Child(right, "MainNew");
			br.m_ObjSlide = Child(right, "Slide");
			List<GameObject> slide = new List<GameObject>();
			GameObject option = Button(br.m_ObjSlide, "Button_Option", null, null);
			DerivedPanelMessage open = option.AddComponent<DerivedPanelMessage>();
			open.m_PanelType = PanelType.Lobby_Option;
			slide.Add(option);
			GameObject notice = Button(br.m_ObjSlide, "Button_Notice", right, "BtnNotice");
			br.m_NewNotice = Child(notice, "NewNotice");
			slide.Add(notice);
			slide.Add(Button(br.m_ObjSlide, "Button_Community", right, "ButtonCommunity"));
			br.m_ButtonInvite = Button(br.m_ObjSlide, "Button_Invite", root, "OnInviteButtonClicked");
			slide.Add(br.m_ButtonInvite);
			br.m_ButtonHeart = Button(br.m_ObjSlide, "Button_SendHeart", root, "OpenSendHeart");
			slide.Add(br.m_ButtonHeart);
			br.m_tweenPosSlide = new TweenPosition[slide.Count];
			br.m_SlidePosition = new Vector3[slide.Count];
			for (int i = 0; i < slide.Count; ++i)
			{
				br.m_tweenPosSlide[i] = slide[i].AddComponent<TweenPosition>();
				br.m_tweenPosSlide[i].enabled = false;
				br.m_tweenPosSlide[i].eventReceiver = right;
				br.m_tweenPosSlide[i].callWhenFinished = "MoveEnd";
				slide[i].AddComponent<TweenAlpha>().enabled = false;
				br.m_SlidePosition[i] = new Vector3(-100.0f * (i + 1), 0.0f, 0.0f);
			}
			br.m_SlideTime = 0.3f;

			// The bottom left: the main character's picture, opening the ready panel's selector.
			GameObject bottomLeft = Child(root, "Main_Button_BL");
			bottomLeft.AddComponent<UIPanel>();
			UINewLobby_Main_Button_BL bl = bottomLeft.AddComponent<UINewLobby_Main_Button_BL>();
			manager.m_uiMainButtonBL = bl;
			bl.m_imgSelectPlayer = Add<UISprite>(bottomLeft, "Sprite_SelectPlayer");

			// The social buttons at the top left (game center achievements, leaderboard, gifts, quests).
			GameObject social = Child(root, "SNSLogin_TL");
			social.AddComponent<UIPanel>();
			manager.m_uiSNSLogin_TL = social.AddComponent<HierarchyGameObject>();
			manager.m_uiSNSLogin_TL.m_Icon = Button(social, "Button_Achievement", root, "OnButtonAchievementClick").transform;
			Button(social, "Button_Leaderboard", root, "OnButtonLeaderboardClick");
			Button(social, "Button_Gift", root, "OnButtonGiftClick");
			Button(social, "Button_Quest", root, "OnButtonQuestClick");
		}

		// ----- b: mail (hearts, gifts, GM mails) -----

		static void BuildMail(GameObject root, UILobbyManager manager)
		{
			GameObject go = Panel(root, "Panel_Mail", PanelType.Lobby_Mail);
			UINewLobby_Mail_Helper mail = go.AddComponent<UINewLobby_Mail_Helper>();
			manager.m_uiMailHelper = mail;
			mail.m_panelMail = go;

			// The tabs: hearts (Mail), gifts (Gift), GM mails (MailBox), each with its "on" mark and its "new" mark.
			mail.m_ReceiveMail = MailTab(go, "Button_Mail", UIMailType.Mail, out mail.m_OnMail, out mail.m_NewMail);
			mail.m_ReceiveGift = MailTab(go, "Button_Gift", UIMailType.Gift, out mail.m_OnGift, out mail.m_NewGift);
			mail.m_ReceiveGM = MailTab(go, "Button_GM", UIMailType.MailBox, out mail.m_OnGM, out mail.m_NewGM);
			mail.m_Tip = Label(go, "Label_Tip", "").gameObject;
			mail.m_BtnAll = Button(go, "Button_RewardMailAll", go, "RewardMailAll");
			mail.m_EmptyMail = Child(go, "EmptyMail");
			mail.m_EmptyMailIcon = Add<UISprite>(mail.m_EmptyMail, "Sprite_EmptyMailIcon");
			mail.m_EmptyMaillText = Child(mail.m_EmptyMail, "EmptyMailText");
			mail.m_EmptyMaillFacebook = Child(mail.m_EmptyMail, "EmptyMailFacebook");
			mail.m_EmptyGift = Child(go, "EmptyGift");
			mail.m_EmptyGM = Child(go, "EmptyGM");
			Button(go, "Button_Close", null, null).AddComponent<SelectMode>().m_mode = eModeType.SelectMode;

			GameObject grid = Grid(go, "Mail", out UIDraggablePanel drag);
			UINewLobby_Mail_Grid mailGrid = grid.AddComponent<UINewLobby_Mail_Grid>();
			mail.m_gridMailSlot = mailGrid;
			mailGrid.m_grid = grid.GetComponent<UIGrid>();
			mailGrid.m_draggablePanel = drag;
			mailGrid.m_thisTransform = grid.transform;
			mailGrid.m_mailSlotPrefab = Prefab("Slot_Mail", slot =>
			{
				slot.AddComponent<UIPanel>();
				UINewLobby_Mail_SlotHelper helper = slot.AddComponent<UINewLobby_Mail_SlotHelper>();
				helper.m_labelMessage = Label(slot, "Label_Message", "");
				helper.m_GetButton = Button(slot, "Button_Get", null, "");
				helper.m_SendButton = Button(slot, "Button_Send", null, "");
				helper.m_sendText = Label(helper.m_SendButton, "Label_Send", "");
				helper.m_TimeObject = Child(slot, "Time");
				helper.m_labelTime = Label(helper.m_TimeObject, "Label_Time", "");
			}).transform;
			mailGrid.m_gmSlotPrefab = Prefab("Slot_GM", slot =>
			{
				slot.AddComponent<UIPanel>();
				UINewLobby_Mail_GM_SlotHelper helper = slot.AddComponent<UINewLobby_Mail_GM_SlotHelper>();
				helper.m_boxCollider = slot.AddComponent<BoxCollider>();
				slot.AddComponent<UIButtonMessage>().functionName = "ButtonOK";
				helper.m_labelTitle = Label(slot, "Label_Title", "");
				helper.m_labelTime = Label(slot, "Label_Time", "");
				helper.m_goFold = Child(slot, "Fold");
				helper.m_labelFoldMessage = Label(helper.m_goFold, "Label_FoldMessage", "");
				helper.m_goUnFold = Child(slot, "UnFold");
				helper.m_labelUnFoldMessage = Label(helper.m_goUnFold, "Label_UnFoldMessage", "");
				helper.m_goReward = Child(slot, "Reward");
				helper.m_labelReward = Label(helper.m_goReward, "Label_Reward", "");
				helper.m_goButtonGet = Button(slot, "Button_Get", slot, "ButtonGet");
				helper.m_goButtonClose = Button(slot, "Button_Close", slot, "ButtonClose");
				Button(helper.m_goUnFold, "Button_Fold", slot, "onFold");
				helper.m_goButtonRemove = Button(slot, "Button_Remove", slot, "ButtonRemove");
			}).transform;
		}

		static GameObject MailTab(GameObject parent, string name, UIMailType type, out GameObject on, out GameObject mark)
		{
			GameObject tab = Button(parent, name, null, null);
			tab.AddComponent<Mail_Open>().m_MailType = type;
			on = Child(tab, "On");
			mark = Child(tab, "New");
			return tab;
		}

		// ----- c: friends (the heart panel: send and ask), the present panel, gifts -----

		static void BuildFriend(GameObject root, UILobbyManager manager)
		{
			GameObject go = Panel(root, "Panel_Friend", PanelType.Lobby_Friend);
			manager.m_uiFriend = go;
			PanelFriend friend = go.AddComponent<PanelFriend>();
			friend.m_TextTitle = Label(go, "Label_Title", "");
			friend.m_BtnOnSend = Child(Button(go, "Button_SendHeart", go, "BtnSendHeart"), "On");
			friend.m_BtnOnAsk = Child(Button(go, "Button_AskHeart", go, "BtnAskHeart"), "On");
			Button(go, "Button_InviteFriend", go, "BtnInviteFriend");
			Button(go, "Button_Close", go, "OnBackButton");
			GameObject grid = Grid(go, "Friend", out UIDraggablePanel drag);
			friend.m_DragPanel = drag.gameObject;
			GridFriend gridFriend = grid.AddComponent<GridFriend>();
			friend.m_Grid = gridFriend;
			manager.m_uiFriendGrid = gridFriend;
			gridFriend.m_Grid = grid.GetComponent<UIGrid>();
			gridFriend.m_EmptyFriend = Label(go, "Label_EmptyFriend", "").gameObject;
			gridFriend.m_TextContent = Label(go, "Label_Content", "").gameObject;
			gridFriend.m_FriendPrefab = Prefab("Slot_Friend", slot =>
			{
				slot.AddComponent<UIPanel>();
				FriendSlot helper = slot.AddComponent<FriendSlot>();
				helper.m_TextName = Label(slot, "Label_Name", "");
				helper.m_Send = Child(slot, "Send");
				helper.m_SendLockButton = Button(helper.m_Send, "Button_SendLock", null, null);
				helper.m_SendLockLabel = Label(helper.m_SendLockButton, "Label_SendLock", "");
				helper.m_SendUnlockButton = Button(helper.m_Send, "Button_SendHeart", slot, "SendHeart");
				helper.m_SendHeartIcon = Add<UISprite>(helper.m_SendUnlockButton, "Sprite_Heart");
				helper.m_Request = Child(slot, "Request");
				helper.m_RequestLockButton = Button(helper.m_Request, "Button_RequestLock", null, null);
				helper.m_RequestLockLabel = Label(helper.m_RequestLockButton, "Label_RequestLock", "");
				helper.m_RequestUnlockButton = Button(helper.m_Request, "Button_RequestHeart", slot, "RequestHeart");
				helper.m_RequestHeartIcon = Add<UISprite>(helper.m_RequestUnlockButton, "Sprite_Heart");
				helper.m_Send.SetActive(false);	// the panel shows the one of its state (FriendSlot.ActiveButton)
				helper.m_Request.SetActive(false);
			});

			// The present panel of a stage ranker: send a heart, ask for one, send a gift.
			GameObject present = Child(root, "Panel_Present");
			present.AddComponent<UIPanel>().alpha = 0.0f;
			UINewLobby_Present_Helper presentHelper = present.AddComponent<UINewLobby_Present_Helper>();
			manager.m_uiSendPresentHelper = presentHelper;
			presentHelper.m_labelMsg = Label(present, "Label_Msg", "");
			presentHelper.m_buttonSendHeart = Button(present, "Button_SendHeart", present, "OnSendHeartButton");
			presentHelper.m_sendHeartBackground = presentHelper.m_buttonSendHeart.GetComponentInChildren<UISprite>();
			presentHelper.m_sendHeartIcon = Add<UISprite>(presentHelper.m_buttonSendHeart, "Sprite_Heart");
			presentHelper.m_labelSendHeart = Label(presentHelper.m_buttonSendHeart, "Label_SendHeart", "");
			presentHelper.m_buttonAskHeart = Button(present, "Button_AskHeart", present, "OnAskHeartButton");
			Button(present, "Button_SendGift", present, "OnSendGiftButton");
			Button(present, "Button_Close", present, "Close");
			present.SetActive(false);

			// Gifts and wishes through the game center (the count of the day).
			GameObject gift = Panel(root, "Panel_Gift", PanelType.Lobby_Gift);
			Gift_Helper giftHelper = gift.AddComponent<Gift_Helper>();
			manager.m_GiftHelper = giftHelper;
			giftHelper.m_LabelCount = Label(gift, "Label_Count", "");
			giftHelper.m_Buttons = new GameObject[] { Button(gift, "Button_Gift", null, null), Button(gift, "Button_Wish", null, null) };
			giftHelper.m_Buttons[0].AddComponent<ButtonGift>().m_Type = GPGameRequestType.TYPE_GIFT;
			giftHelper.m_Buttons[1].AddComponent<ButtonGift>().m_Type = GPGameRequestType.TYPE_WISH;
			Button(gift, "Button_Close", null, null).AddComponent<DerivedPanelMessage>().m_PanelType = PanelType.Lobby_Gift;
			gift.transform.Find("Button_Close").GetComponent<DerivedPanelMessage>().m_MessageType = DerivedPanelMessage.MessageType.Close;
		}

		// ----- d: the shop (gold, cash, hearts), the item shop, the packages -----

		static void BuildShop(GameObject root, UILobbyManager manager)
		{
			GameObject go = Panel(root, "Panel_Shop", PanelType.Lobby_Shop);
			MainShop_Helper shop = go.AddComponent<MainShop_Helper>();
			manager.m_MainShopHelper = shop;
			shop.CashTextID = 3004;
			shop.GoldTextID = 3031011;
			shop.HeartTextID = 3022016;
			shop.ShopTip = Label(go, "Label_ShopTip", "");
			shop.ButtonOnGold = Child(ShopButton(go, "Button_Gold", Asset_Common.LobbyItemType.eGold), "On");
			shop.ButtonOnCash = Child(ShopButton(go, "Button_Cash", Asset_Common.LobbyItemType.eCash), "On");
			shop.ButtonOnHeart = Child(ShopButton(go, "Button_Heart", Asset_Common.LobbyItemType.eHeart), "On");
			Button(go, "Button_Close", null, null).AddComponent<DerivedPanelMessage>().m_MessageType = DerivedPanelMessage.MessageType.Close;
			go.transform.Find("Button_Close").GetComponent<DerivedPanelMessage>().m_PanelType = PanelType.Lobby_Shop;
			shop.m_boxCollider = Child(go, "BoxCollider");
			shop.m_boxCollider.AddComponent<BoxCollider>();

			// Gold for cash: a slot per MoneyTable row.
			shop.m_Gold = Child(go, "Gold");
			List<UINewLobby_Gold_SlotHelper> golds = new List<UINewLobby_Gold_SlotHelper>();
			foreach (string tid in AssetTable.Instance.m_goldTable.m_goldDic.Keys)
			{
				GameObject slot = Child(shop.m_Gold, "Slot_" + tid);
				UINewLobby_Gold_SlotHelper helper = slot.AddComponent<UINewLobby_Gold_SlotHelper>();
				helper.m_goldTid = tid;
				helper.m_tweenButton = PriceButtons(slot, "CheckMoney", "BuyMoney", out helper.m_priceButton, out helper.m_buyButton);
				helper.m_labelAmount = Label(slot, "Label_Amount", "");
				helper.m_labelPrice = Label(helper.m_priceButton.gameObject, "Label_Price", "");
				helper.m_labelBuy = Label(helper.m_buyButton.gameObject, "Label_Buy", "");
				helper.m_Sale = Child(slot, "Sale");
				helper.m_labelSale = Label(helper.m_Sale, "Label_Sale", "");
				golds.Add(helper);
			}
			shop.m_goldSlotHelper = golds.ToArray();

			// Cash for real money: a slot per CashTable product, and the VIP.
			shop.m_Cash = Child(go, "Cash");
			List<UINewLobby_Cash_SlotHelper> cashes = new List<UINewLobby_Cash_SlotHelper>();
			foreach (string tid in AssetTable.Instance.m_cashTable.m_cashDic.Keys)
				cashes.Add(CashSlot(shop.m_Cash, tid, UINewLobby_Cash_SlotHelper.eType.Cash));
			cashes.Add(CashSlot(shop.m_Cash, Asset_Common.TIdVip, UINewLobby_Cash_SlotHelper.eType.Vip));
			shop.m_cashSlotHelper = cashes.ToArray();

			// Hearts: refill the hearts, raise their maximum; ask friends for hearts.
			shop.m_Heart = Child(go, "Heart");
			shop.m_heartSlotHelper = new UINewLobby_Heart_SlotHelper[2];
			string[] buys = { "OnRefillMaxHeart", "OnIncreaseMaxHeart" };
			for (int i = 0; i < buys.Length; ++i)
			{
				GameObject slot = Child(shop.m_Heart, "Slot_" + buys[i].Substring(2));
				UINewLobby_Heart_SlotHelper helper = slot.AddComponent<UINewLobby_Heart_SlotHelper>();
				helper.m_buttonTween = PriceButtons(slot, "CheckMoney", buys[i], out helper.m_buttonPrice, out helper.m_buttonBuy);
				helper.m_labelPrice = Label(helper.m_buttonPrice.gameObject, "Label_Price", "");
				helper.m_labelBuy = Label(helper.m_buttonBuy.gameObject, "Label_Buy", "");
				helper.m_imgBuy = Add<UISprite>(helper.m_buttonBuy.gameObject, "Sprite_Buy");
				helper.m_Sale = Child(slot, "Sale");
				helper.m_labelSale = Label(helper.m_Sale, "Label_Sale", "");
				shop.m_heartSlotHelper[i] = helper;
			}
			shop.m_AskHeartSlot = Child(shop.m_Heart, "AskHeart");
			shop.m_AskHeartButton = Button(shop.m_AskHeartSlot, "Button_AskHeart", root, "OpenAskHeart");
			shop.m_LoginFacebook = Child(shop.m_AskHeartSlot, "LoginFacebook");
			shop.m_DontAskHeartSlot = Child(shop.m_Heart, "DontAskHeart");

			// The item shop: an item's three bundles, opened from a lobby item of the ready panel.
			GameObject item = Panel(root, "Panel_Item", PanelType.Lobby_Item);
			UINewLobby_Shop_Item_Control itemShop = item.AddComponent<UINewLobby_Shop_Item_Control>();
			manager.m_uiItemShop = itemShop;
			itemShop.m_itemName = Label(item, "Label_ItemName", "");
			itemShop.m_itemDesc = Label(item, "Label_ItemDesc", "");
			itemShop.m_itemCount = Label(item, "Label_ItemCount", "");
			itemShop.m_bundle1 = Bundle(item, "Bundle1");
			itemShop.m_bundle2 = Bundle(item, "Bundle2");
			itemShop.m_bundle3 = Bundle(item, "Bundle3");
			Button(item, "Button_Close", item, "OnBackButton");
		}

		// A slot's price button (the first tap shows the buy button) and buy button, on a tweened object.
		static GameObject PriceButtons(GameObject slot, string price, string buy, out UIButtonMessage priceButton, out UIButtonMessage buyButton)
		{
			GameObject tween = Child(slot, "Tween");
			tween.AddComponent<TweenScale>().enabled = false;
			priceButton = Button(tween, "Button_Price", slot, price).GetComponent<UIButtonMessage>();
			buyButton = Button(tween, "Button_Buy", slot, buy).GetComponent<UIButtonMessage>();
			buyButton.gameObject.SetActive(false);
			return tween;
		}

		static UINewLobby_Cash_SlotHelper CashSlot(GameObject parent, string tid, UINewLobby_Cash_SlotHelper.eType type)
		{
			GameObject slot = Child(parent, "Slot_" + tid);
			UINewLobby_Cash_SlotHelper helper = slot.AddComponent<UINewLobby_Cash_SlotHelper>();
			helper.m_cashTid = tid;
			helper.m_type = type;
			helper.m_tweenButton = PriceButtons(slot, "CheckMoney", "BuyMoney", out UIButtonMessage price, out UIButtonMessage buy);
			helper.m_priceButton = price.gameObject;
			helper.m_buyButton = buy.gameObject;
			helper.m_labelAmount = Label(slot, "Label_Amount", "");
			helper.m_labelPrice = Label(helper.m_priceButton, "Label_Price", "");
			helper.m_Bonus = Child(slot, "Bonus");
			helper.m_labelBonus = Label(helper.m_Bonus, "Label_Bonus", "");
			if (type == UINewLobby_Cash_SlotHelper.eType.Vip)
			{
				helper.m_labelDays = Label(slot, "Label_Days", "");
				helper.m_goBuy = Child(slot, "Buy");
				helper.m_labelVipCashCount = Label(helper.m_goBuy, "Label_VipCashCount", "");
				helper.m_labelVipCashDailyCountBuy = Label(helper.m_goBuy, "Label_VipCashDailyCount", "");
				helper.m_labelVipExpCount = Label(helper.m_goBuy, "Label_VipExpCount", "");
				helper.m_goResult = Child(slot, "Result");
				helper.m_labelVipRemain = Label(helper.m_goResult, "Label_VipRemain", "");
				helper.m_labelVipCashDailyCountResult = Label(helper.m_goResult, "Label_VipCashDailyCount", "");
			}
			return helper;
		}

		static UINewLobby_Shop_Item_Bundle Bundle(GameObject parent, string name)
		{
			GameObject go = Child(parent, name);
			UINewLobby_Shop_Item_Bundle bundle = go.AddComponent<UINewLobby_Shop_Item_Bundle>();
			bundle.m_imgIcon = Add<UISprite>(go, "Sprite_Icon");
			bundle.m_textName = Label(go, "Label_Name", "");
			bundle.m_textCount = Label(go, "Label_Count", "");
			bundle.m_textSale = Label(Child(go, "Sale"), "Label_Sale", "");
			bundle.m_Button = Child(go, "Tween");
			bundle.m_Button.AddComponent<TweenScale>().enabled = false;
			bundle.m_buttonCash = Button(bundle.m_Button, "Button_Cash", go, "ButtonCash").GetComponent<UIButtonMessage>();
			bundle.m_textCash = Label(bundle.m_buttonCash.gameObject, "Label_Cash", "");
			bundle.m_buttonMoney = Button(bundle.m_Button, "Button_Money", go, "ButtonMoney").GetComponent<UIButtonMessage>();
			bundle.m_textMoney = Label(bundle.m_buttonMoney.gameObject, "Label_Money", "");
			bundle.m_buttonBuy = Button(bundle.m_Button, "Button_Buy", go, "ButtonBuy").GetComponent<UIButtonMessage>();
			return bundle;
		}

		// The packages opened by the lobby for a survival (one slot) or a novice (two slots); closing asks first.
		static void BuildPackages(GameObject root, UILobbyManager manager)
		{
			GameObject one = Panel(root, "Panel_PackageOneSlot", PanelType.Lobby_PackageOneSlot);
			UINewLobby_Package_OneSlot_Helper oneSlot = one.AddComponent<UINewLobby_Package_OneSlot_Helper>();
			manager.m_uiPackageOneSlotHelper = oneSlot;
			oneSlot.m_package = Package(one, "Package");
			oneSlot.m_labelTip = Label(one, "Label_Tip", "");
			oneSlot.m_ObjBuy = Child(one, "Tween");
			oneSlot.m_ObjBuy.AddComponent<TweenScale>().enabled = false;
			oneSlot.m_ObjBtnCash = Button(oneSlot.m_ObjBuy, "Button_Price", one, "BtnBuy");
			oneSlot.m_ObjBtnCash.AddComponent<UIButtonScale>();
			oneSlot.m_ObjBtnBuy = Button(oneSlot.m_ObjBuy, "Button_Buy", one, "BtnBilling");
			Button(one, "Button_Close", root, "ButtonClosePanel_PackageOneSlot");

			GameObject two = Panel(root, "Panel_PackageTwoSlot", PanelType.Lobby_PackageTwoSlot);
			UINewLobby_Package_TwoSlot_Helper twoSlot = two.AddComponent<UINewLobby_Package_TwoSlot_Helper>();
			manager.m_uiPackageTwoSlotHelper = twoSlot;
			twoSlot.m_Left = Package(two, "PackageLeft");
			twoSlot.m_Right = Package(two, "PackageRight");
			twoSlot.m_ObjBuy_Left = Child(two, "TweenLeft");
			twoSlot.m_ObjBuy_Left.AddComponent<TweenScale>().enabled = false;
			twoSlot.m_ObjBtnCash_Left = Button(twoSlot.m_ObjBuy_Left, "Button_Price", two, "BtnBuyLeft");
			twoSlot.m_ObjBtnCash_Left.AddComponent<UIButtonScale>();
			twoSlot.m_ObjBtnBuy_Left = Button(twoSlot.m_ObjBuy_Left, "Button_Buy", two, "BtnBillingLeft");
			twoSlot.m_ObjBuy_Right = Child(two, "TweenRight");
			twoSlot.m_ObjBuy_Right.AddComponent<TweenScale>().enabled = false;
			twoSlot.m_ObjBtnCash_Right = Button(twoSlot.m_ObjBuy_Right, "Button_Price", two, "BtnBuyRight");
			twoSlot.m_ObjBtnCash_Right.AddComponent<UIButtonScale>();
			twoSlot.m_ObjBtnBuy_Right = Button(twoSlot.m_ObjBuy_Right, "Button_Buy", two, "BtnBillingRight");
			Button(two, "Button_Close", root, "ButtonClosePanel_PackageTwoSlot");

			// The VIP offer opened by the lobby.
			GameObject vip = Panel(root, "Panel_BuyVIP", PanelType.Lobby_BuyVIP);
			CashSlot(vip, Asset_Common.TIdVip, UINewLobby_Cash_SlotHelper.eType.Vip);
			Button(vip, "Button_Close", null, null).AddComponent<DerivedPanelMessage>().m_MessageType = DerivedPanelMessage.MessageType.Close;
			vip.transform.Find("Button_Close").GetComponent<DerivedPanelMessage>().m_PanelType = PanelType.Lobby_BuyVIP;
		}

		static stPackage Package(GameObject parent, string name)
		{
			GameObject go = Child(parent, name);
			return new stPackage
			{
				m_textTitle = Label(go, "Label_Title", ""),
				m_imgIcon1 = Add<UISprite>(go, "Sprite_Icon1"),
				m_imgIcon2 = Add<UISprite>(go, "Sprite_Icon2"),
				m_textCount = Label(go, "Label_Count", ""),
				m_textPriceDiscount = Label(go, "Label_PriceDiscount", ""),
				m_textPriceBuy = Label(go, "Label_PriceBuy", ""),
			};
		}

		// ----- g: the stage map (a stage spot per StageMapTable row), stage info, tip, gateway -----

		// The stage map: the mode's panel (its area name and star count, the area arrows) over the map that scrolls in
		// its draggable panel: a stage's content (UINewLobby_StageInfo_Content) with its spot (the step control, its
		// steps, the spot's button and stars), the player's own mark and the friends on the map.
		static void BuildStageMap(GameObject root, UILobbyManager manager)
		{
			GameObject go = Panel(root, "Panel_StageMap", PanelType.Lobby_StageMap);
			manager.m_modeGameStage = go;
			manager.m_uiStageMapManager.m_labelAreaName = Label(go, "Label_AreaName", "");
			manager.m_uiStageMapManager.m_labelStageAllStarCount = Label(go, "Label_StageAllStarCount", "");
			Button(go, "Button_PrevArea", root, "SetPrevAreaPosition");
			Button(go, "Button_NextArea", root, "SetNextAreaPosition");
			Button(go, "Button_FirstStage", root, "SetStageFirstPosition");
			Button(go, "Button_MyStage", root, "SetStageMyPosition");
			Button(go, "Button_Close", null, null).AddComponent<SelectMode>().m_mode = eModeType.SelectMode;

			GameObject dragObject = Child(go, "DragPanel_Stage");
			UIPanel clip = dragObject.AddComponent<UIPanel>();
			clip.clipRange = new Vector4(0.0f, 0.0f, 960.0f, 640.0f);
			manager.m_dragPanelGameStage = dragObject.AddComponent<UIDraggablePanel>();

			GameObject map = Child(dragObject, "Map");
			manager.m_uiFriendInfo = map.AddComponent<UINewLobby_Friend_Control>();
			manager.m_uiFriendInfo.m_friendPrefab = Prefab("FriendGroup", group =>
			{
				UINewLobby_Friend_Info info = group.AddComponent<UINewLobby_Friend_Info>();
				info.m_friendSlot = Objects(group, "Slot_Friend", 3);
				foreach (GameObject slot in info.m_friendSlot)
				{
					slot.AddComponent<TweenPosition>().enabled = false;
					slot.AddComponent<UINewLobby_Friend_InfoHelper>();
				}
			}).transform;

			// The lock popup of a bonus stage, read by each content as it wakes.
			GameObject bonus = Panel(root, "Panel_LockPopUp", PanelType.Lobby_LockPopUp);
			UINewLobby_StageInfo_Bonus_Helper lockPopup = bonus.AddComponent<UINewLobby_StageInfo_Bonus_Helper>();
			manager.m_StageLockPopup = lockPopup;
			lockPopup.m_LockObj = Child(bonus, "Lock");
			lockPopup.m_labelOpen = Label(lockPopup.m_LockObj, "Label_Open", "");
			lockPopup.m_labelStar = Label(lockPopup.m_LockObj, "Label_Star", "");
			Button(bonus, "Button_Close", null, null).AddComponent<DerivedPanelMessage>().m_MessageType = DerivedPanelMessage.MessageType.Close;
			bonus.transform.Find("Button_Close").GetComponent<DerivedPanelMessage>().m_PanelType = PanelType.Lobby_LockPopUp;

			StageMapXml stageMap = AssetTable.Instance.m_StageTable.m_stageMapXml;
			List<short> tids = new List<short>(stageMap.m_stageMapDic.Keys);
			tids.Sort();
			foreach (short tid in tids)
				StageSpot(map, tid, stageMap.m_stageMapDic[tid].m_stageType);

			GameObject mine = Child(map, "MyInfo");
			UINewLobby_My_Info myInfo = mine.AddComponent<UINewLobby_My_Info>();
			manager.m_uiMyInfo = myInfo;
			mine.AddComponent<TweenPosition>().enabled = false;
			myInfo.m_cameraDragPanel = clip;
			myInfo.m_draggablePanel = manager.m_dragPanelGameStage;
			myInfo.m_uiMyInfoHelper = Add<UINewLobby_My_InfoHelper>(mine, "MyInfoHelper");
			myInfo.m_uiMyInfoHelper.m_imgIcon = Add<UISprite>(myInfo.m_uiMyInfoHelper.gameObject, "Sprite_Icon");
			myInfo.m_anchor = Child(mine, "Anchor").transform;
			myInfo.m_panelUserPosition = Child(mine, "UserPosition").transform;
			myInfo.m_cameraTransform = manager.m_Camera.transform;

			// The next stage's reward shown on the map, and the ruby flying to a spot with three stars.
			GameObject notice = Child(go, "RewardNotice");
			UINewLobby_Stage_RewardNotice_Helper reward = notice.AddComponent<UINewLobby_Stage_RewardNotice_Helper>();
			manager.m_uiStageRewardHelper = reward;
			reward.m_labelStage = Label(notice, "Label_Stage", "");
			reward.m_spriteIcon = Components<UISprite>(notice, "Sprite_Icon", (int)UINewLobby_Stage_RewardNotice_Helper.RewardType.partsBox + 1);
			reward.m_labelRewardCount = Label(notice, "Label_RewardCount", "");
			reward.m_goRewardLobbyAtlas = Child(notice, "RewardLobbyAtlas");
			reward.m_goRewardBotAtlas = Child(notice, "RewardBotAtlas");

			GameObject ruby = Panel(root, "Panel_RewardRuby", PanelType.Lobby_StageMapRewardRuby);
			UINewLobby_Reward_Ruby rubyHelper = ruby.AddComponent<UINewLobby_Reward_Ruby>();
			manager.m_uiRewardRuby = rubyHelper;
			rubyHelper.m_RubyObj = Child(ruby, "Ruby");
			rubyHelper.m_tsRuby = rubyHelper.m_RubyObj.AddComponent<TweenScale>();
			rubyHelper.m_taRuby = rubyHelper.m_RubyObj.AddComponent<TweenAlpha>();
			rubyHelper.m_tsRuby.enabled = false;
			rubyHelper.m_taRuby.enabled = false;
			rubyHelper.m_tpPaenl = ruby.AddComponent<TweenPosition>();
			rubyHelper.m_tpPaenl.enabled = false;
		}

		// A stage's spot on the map: the content with the stage's tid, and under it the step control with the spot (its
		// button sends the content OpenPanel_StageInfo, or OpenPanel_GateStageInfo for a gateway, and opens the stage
		// info panel) and the step on the way to it.
		static void StageSpot(GameObject map, short tid, Asset_Common.StageType type)
		{
			GameObject go = Child(map, "Stage_" + tid);
			go.transform.localPosition = new Vector3(200.0f * tid, 0.0f, 0.0f);
			go.AddComponent<UINewLobby_StageInfo_Content>().m_tid = tid;

			GameObject spot = Child(go, "Spot");
			UINewLobby_StageInfo_StepControl step = spot.AddComponent<UINewLobby_StageInfo_StepControl>();
			step.m_stageType = type;
			step.m_stepList = new UINewLobby_StageInfo_Step[2];
			for (int i = 0; i < step.m_stepList.Length; ++i)
			{
				GameObject stepObject = Child(spot, i == 0 ? "Step_Spot" : "Step_" + i);
				UINewLobby_StageInfo_Step one = stepObject.AddComponent<UINewLobby_StageInfo_Step>();
				one.m_isSpot = i == 0;
				one.m_stepOn = Child(stepObject, "StepOn");
				one.m_stepOff = Child(stepObject, "StepOff");
				one.m_stepOnEffect = Child(stepObject, "StepOnEffect");
				one.m_stepOpen = Child(stepObject, "StepOpen");
				step.m_stepList[i] = one;
			}
			GameObject button = Button(step.m_stepList[0].gameObject, "Button_Spot", go, type == Asset_Common.StageType.Stage_Gateway ? "OpenPanel_GateStageInfo" : "OpenPanel_StageInfo");
			step.m_uiSpotButtonMessage = button.GetComponent<UIButtonMessage>();
			if (type != Asset_Common.StageType.Stage_Gateway)
			{
				UIButtonMessage open = button.AddComponent<UIButtonMessage>();
				open.functionName = "Open";
				s_stageInfoOpeners.Add(open);
			}
			step.m_stepAchieve = new StageSpotAchieve();
			step.m_stepAchieve.m_parentBG = Child(spot, "Achieve");
			step.m_stepAchieve.m_starList = Objects(step.m_stepAchieve.m_parentBG, "Star", 3);
			foreach (GameObject star in step.m_stepAchieve.m_starList)
				star.SetActive(false);
			if (type == Asset_Common.StageType.Stage_Gateway)
			{
				step.m_OpenGateLock = Child(spot, "OpenGateLock");
				step.m_OpenGateStarCount = Child(spot, "OpenGateStarCount");
				step.m_OpenGateEffect = Child(spot, "OpenGateEffect");
				step.m_textStar = Label(step.m_OpenGateStarCount, "Label_Star", "");
			}
		}

		// The spots' buttons that open the stage info panel, pointed at it once it is made.
		static readonly List<UIButtonMessage> s_stageInfoOpeners = new List<UIButtonMessage>();

		// The stage info: the stage's name, missions, stars, rankers (with the present buttons), the tip and "ready".
		static void BuildStageInfo(GameObject root, UILobbyManager manager)
		{
			GameObject go = Panel(root, "Panel_StageInfo", PanelType.Lobby_StageInfo);
			UINewLobby_StageInfo_Helper info = go.AddComponent<UINewLobby_StageInfo_Helper>();
			manager.m_uiStageInfoHelper = info;
			foreach (UIButtonMessage open in s_stageInfoOpeners)
				open.target = go;
			s_stageInfoOpeners.Clear();

			info.m_labelStageNum = Label(go, "Label_StageNum", "");
			info.m_goClear = Child(go, "Clear");
			info.m_goStart = new GameObject[] { Button(go, "Button_Ready", root, "EnablePanel_Ready") };
			Button(go, "Button_Close", go, "Close");

			// The missions: three sets of labels, for one, two and three missions.
			GameObject missions = Child(go, "MissionInfo");
			UINewLobby_Ready_MissionInfo missionInfo = missions.AddComponent<UINewLobby_Ready_MissionInfo>();
			info.m_missionInfo = new[] { missionInfo };
			missionInfo.m_missionResultMark = Objects(missions, "ResultMark", 1);
			missionInfo.m_missionTypeMark = Add<UISprite>(missions, "Sprite_MissionType");
			missionInfo.m_missionTypeComment = Label(missions, "Label_MissionType", "");
			missionInfo.m_missionLabels = new UIPlay_MissionLabel[3];
			for (int count = 1; count <= 3; ++count)
			{
				GameObject labels = Child(missions, "Missions" + count);
				UIPlay_MissionLabel set = new UIPlay_MissionLabel { m_goMissionLabel = labels, m_missionHelpers = new UIPlay_Mission_Helper[count] };
				for (int i = 0; i < count; ++i)
				{
					UIPlay_Mission_Helper helper = Add<UIPlay_Mission_Helper>(labels, "Mission" + (i + 1));
					helper.m_imgMissionMark = Add<UISprite>(helper.gameObject, "Sprite_Mark");
					helper.m_imgMissionColor = Add<UISprite>(helper.gameObject, "Sprite_Color");
					helper.m_labelMissionCount = Label(helper.gameObject, "Label_Count", "");
					helper.m_labelMissionText = Label(helper.gameObject, "Label_Text", "");
					set.m_missionHelpers[i] = helper;
				}
				missionInfo.m_missionLabels[count - 1] = set;
			}

			GameObject stars = Child(go, "AchieveStarInfo");
			info.m_achieveStarInfo = stars.AddComponent<UINewLobby_Ready_AchieveStarInfo>();
			info.m_achieveStarInfo.m_goAchieveStarMarks = Objects(stars, "Star", 3);

			// The rankers of the stage, from the server (C2P_RequestGetStageInfo): the top ranks or those around mine.
			GameObject rank = Child(go, "Panel_Rank");
			info.m_panelRank = rank.AddComponent<UIPanel>();
			info.m_MyRank = Child(rank, "MyRank");
			info.m_OnTopRank = Child(Button(rank, "Button_TopRank", go, "OnButtonTopRank"), "On");
			info.m_OnMyRank = Child(Button(rank, "Button_MyRank", go, "OnButtonMyRank"), "On");
			GameObject grid = Grid(rank, "Rank", out info.m_uiDragPanel);
			info.m_uiDragRankGrid = grid.GetComponent<UIGrid>();
			info.m_rankingControl = grid.AddComponent<UINewLobby_StageInfo_Ranking_Control>();
			info.m_rankingControl.m_rankSlotList = new UINewLobby_StageInfo_Ranking[10];
			for (int i = 0; i < info.m_rankingControl.m_rankSlotList.Length; ++i)
			{
				UINewLobby_StageInfo_Ranking slot = Add<UINewLobby_StageInfo_Ranking>(grid, "Ranker" + (i + 1));
				slot.m_labelRank = Label(slot.gameObject, "Label_Rank", "");
				slot.m_labelName = Label(slot.gameObject, "Label_Name", "");
				slot.m_labelScore = Label(slot.gameObject, "Label_Score", "");
				slot.m_icon = Add<UISprite>(slot.gameObject, "Sprite_Icon");
				slot.m_ImgBg = Add<UISprite>(slot.gameObject, "Sprite_Bg");
				slot.m_imgLine = Add<UISprite>(slot.gameObject, "Sprite_Line");
				slot.m_BtnHeart = Button(slot.gameObject, "Button_SendHeart", slot.gameObject, "SendHeart");
				slot.m_buttonSendHeart = slot.m_BtnHeart;
				slot.m_imgHeart = slot.m_BtnHeart.GetComponentInChildren<UISprite>();
				info.m_rankingControl.m_rankSlotList[i] = slot;
			}

			// The tip's button (the equipment that helps on this stage) and its effect.
			info.m_tip = Button(go, "Button_Tip", root, "OpenStageTip");
			info.m_tipFx = Child(info.m_tip, "TipFx");
		}

		// The stage tip: the jetpacks and bots that help on the stage.
		static void BuildStageTip(GameObject root, UILobbyManager manager)
		{
			GameObject go = Panel(root, "Panel_StageTip", PanelType.Lobby_StageTip);
			UINewLobby_StageInfo_Tip_Helper tip = go.AddComponent<UINewLobby_StageInfo_Tip_Helper>();
			manager.m_uiStageTipHelper = tip;
			tip.m_labelTipTitle = Label(go, "Label_TipTitle", "");
			tip.m_labelTip = Label(go, "Label_Tip", "");
			tip.m_equipment = new GameObject[5];
			tip.m_equipmentUI = new UINewLobby_StageInfo_Tip_Helper.EquipmentUI[5];
			for (int i = 0; i < 5; ++i)
			{
				GameObject equipment = Button(go, "Button_Equipment" + (i + 1), go, "ButtonEquipment" + (i + 1));
				tip.m_equipment[i] = equipment;
				tip.m_equipmentUI[i] = new UINewLobby_StageInfo_Tip_Helper.EquipmentUI
				{
					m_spriteIcon = Add<UISprite>(equipment, "Sprite_Icon"),
					m_labelName = Label(equipment, "Label_Name", ""),
					m_labelLevel = Label(equipment, "Label_Level", ""),
					m_goGrade = Child(equipment, "Grade"),
					m_goMaster = Child(equipment, "Master"),
				};
				tip.m_equipmentUI[i].m_goGradeOn = Objects(tip.m_equipmentUI[i].m_goGrade, "GradeOn", 5);
			}
			Button(go, "Button_Close", go, "Close");
		}

		// The gateway of a locked area: its name, the stars it needs, and buying it open with cash.
		static void BuildGateway(GameObject root, UILobbyManager manager)
		{
			GameObject go = Panel(root, "Panel_Gateway", PanelType.Lobby_Gateway);
			UINewLobby_Gateway_Helper gateway = go.AddComponent<UINewLobby_Gateway_Helper>();
			manager.m_GatewayHelper = gateway;
			gateway.m_labelMsg = Label(go, "Label_Msg", "");
			gateway.m_labelAreaName = Label(go, "Label_AreaName", "");
			gateway.m_labelAreaComment = Label(go, "Label_AreaComment", "");
			gateway.m_labelStarCount = Label(go, "Label_StarCount", "");
			gateway.m_imgStar = Add<UISprite>(go, "Sprite_Star");
			gateway.m_spriteArea = Add<UISprite>(go, "Sprite_Area");
			gateway.m_buttonOpen = Touch(go, "Button_Open");
			// Telling friends on Facebook as the gate opens (its row is shown to a Facebook user only).
			gateway.m_buttonFacebook = Touch(Child(go, "Facebook"), "Button_Facebook");
			gateway.m_ImgCheck = Child(gateway.m_buttonFacebook, "ImgCheck");
			gateway.m_button = Child(go, "Tween");
			gateway.m_button.AddComponent<TweenScale>().enabled = false;
			gateway.m_buttonCash = Button(gateway.m_button, "Button_Cash", go, "ButtonCash");
			gateway.m_buttonBuy = Button(gateway.m_button, "Button_Buy", go, "ButtonBuy");
			Button(go, "Button_Close", null, null).AddComponent<DerivedPanelMessage>().m_MessageType = DerivedPanelMessage.MessageType.Close;
			go.transform.Find("Button_Close").GetComponent<DerivedPanelMessage>().m_PanelType = PanelType.Lobby_Gateway;
		}

		// ----- g: the ready panel (the selected character, jetpack and bots, the lobby items, start) -----

		static void BuildReady(GameObject root, UILobbyManager manager)
		{
			GameObject go = Panel(root, "Panel_StageReady", PanelType.Lobby_StageReady);
			UINewLobby_Ready_Helper ready = go.AddComponent<UINewLobby_Ready_Helper>();
			manager.m_StageReadyHelper = ready;
			Button(go, "Button_Close", root, "DisablePanel_Ready");

			// The selected character, jetpack and bots: each opens the selector at its tab; a bot's clear button
			// takes it off.
			GameObject selected = Child(go, "Selector");
			UINewLobby_Ready_Selector selector = selected.AddComponent<UINewLobby_Ready_Selector>();
			ready.m_Selector = selector;
			selector.m_msgHelper = ready;
			selector.m_labelStageInfo = Label(selected, "Label_StageInfo", "");
			Asset_Character chars = AssetTable.Instance.m_charTable;
			GameObject character = SelectorTab(selected, "Button_Character", Asset_Common.SelectItem.eCharacter);
			List<UISprite> charImages = new List<UISprite>();
			foreach (Asset_CharacterData data in chars.m_charDic.Values)
			{
				UISprite image = Add<UISprite>(character, "Sprite_" + data.m_tid);
				image.spriteName = data.m_mainIconName;
				charImages.Add(image);
			}
			selector.m_selectCharImg = charImages.ToArray();
			selector.m_selectCharObj = character;
			selector.m_selectCharName = Label(character, "Label_Name", "");

			GameObject jetpack = SelectorTab(selected, "Button_Jetpack", Asset_Common.SelectItem.eJetpack);
			selector.m_JetLockObj = Child(jetpack, "Lock");
			selector.m_JetUnLockObj = Child(jetpack, "UnLock");
			selector.m_noneSelectJetpackObj = Label(selector.m_JetUnLockObj, "Label_NoneSelect", "").gameObject;
			selector.m_selectJetpackObj = Child(selector.m_JetUnLockObj, "Select");
			selector.m_selectJetpackImg = Add<UISprite>(selector.m_selectJetpackObj, "Sprite_Jetpack");
			selector.m_selectJetpackName = Label(selector.m_selectJetpackObj, "Label_Name", "");
			selector.m_JetLevelObj = Child(selector.m_selectJetpackObj, "Level");
			selector.m_JetLevel = Label(selector.m_JetLevelObj, "Label_Level", "");

			GameObject bot1 = SelectorTab(selected, "Button_Bot1", Asset_Common.SelectItem.eFirstBot);
			selector.m_Bot1LockObj = Child(bot1, "Lock");
			selector.m_Bot1UnLockObj = Child(bot1, "UnLock");
			selector.m_noneSelectBot1Obj = Label(selector.m_Bot1UnLockObj, "Label_NoneSelect", "").gameObject;
			selector.m_SelectBot1Obj = Child(selector.m_Bot1UnLockObj, "Select");
			selector.m_selectBot1Img = Add<UISprite>(selector.m_SelectBot1Obj, "Sprite_Bot");
			selector.m_selectBot1Name = Label(selector.m_SelectBot1Obj, "Label_Name", "");
			selector.m_Bot1LevelObj = Child(selector.m_SelectBot1Obj, "Level");
			selector.m_Bot1Level = Label(selector.m_Bot1LevelObj, "Label_Level", "");
			selector.m_Bot1ClearObj = Touch(selected, "Button_ClearBot1");

			GameObject bot2 = SelectorTab(selected, "Button_Bot2", Asset_Common.SelectItem.eSndBot);
			selector.m_Bot2LockObj = Child(bot2, "Lock");
			selector.m_Bot2UnLockObj = Child(bot2, "UnLock");
			selector.m_noneSelectBot2Obj = Label(selector.m_Bot2UnLockObj, "Label_NoneSelect", "").gameObject;
			selector.m_SelectBot2Obj = Child(selector.m_Bot2UnLockObj, "Select");
			selector.m_selectBot2Img = Add<UISprite>(selector.m_SelectBot2Obj, "Sprite_Bot");
			selector.m_selectBot2Name = Label(selector.m_SelectBot2Obj, "Label_Name", "");
			selector.m_Bot2LevelObj = Child(selector.m_SelectBot2Obj, "Level");
			selector.m_Bot2Level = Label(selector.m_Bot2LevelObj, "Label_Level", "");
			selector.m_Bot2ClearObj = Touch(selected, "Button_ClearBot2");

			// The tips shown for a second while a slot is still locked, over the panel (their alpha is their own).
			GameObject tips = Child(root, "ReadyTips");
			selector.m_panelMsgJetpack = Add<UIPanel>(tips, "Panel_MsgJetpack");
			selector.m_labelJetpack = Label(selector.m_panelMsgJetpack.gameObject, "Label_Jetpack", "");
			selector.m_panelMsgFstBot = Add<UIPanel>(tips, "Panel_MsgFstBot");
			selector.m_labelFstBot = Label(selector.m_panelMsgFstBot.gameObject, "Label_FstBot", "");
			selector.m_panelMsgSndBot = Add<UIPanel>(tips, "Panel_MsgSndBot");
			selector.m_labelSndBot = Label(selector.m_panelMsgSndBot.gameObject, "Label_SndBot", "");

			// Start: one button (its animation turns its collider off), showing by the stage's kind the heart it costs,
			// the tutorial's face or the free count of the week's ranking.
			GameObject start = Button(go, "Button_Start", null, "CheckHeartCount");
			ready.m_ButtonStart = start.AddComponent<UILobby_Ready_ButtonStart>();
			selector.m_startButtonForNormalStage = Child(start, "Normal");
			ready.m_ButtonStart.m_Heart = Child(selector.m_startButtonForNormalStage, "Heart");
			ready.m_ButtonStart.m_labelHeartCount = Label(selector.m_startButtonForNormalStage, "Label_HeartCount", "");
			selector.m_startButtonForTutorialStage = Child(start, "Tutorial");
			selector.m_startButtonForWeekRankingFree = Child(start, "Free");
			ready.m_ButtonStart.m_labelFreeCount = Label(selector.m_startButtonForWeekRankingFree, "Label_FreeCount", "");

			// The lobby items: one per ItemTable lobby item, used at the start of a play, and the info of the one
			// selected (its name and text, and its purchase and use buttons, each in a row of its own).
			GameObject items = Child(go, "LobbyItems");
			UINewLobby_LobbyItemControl control = items.AddComponent<UINewLobby_LobbyItemControl>();
			ready.m_LobbyItemControl = control;
			GameObject infoObject = Child(go, "LobbyItemInfo");
			UINewLobby_LobbyItemInfo info = infoObject.AddComponent<UINewLobby_LobbyItemInfo>();
			info.m_ObjTip = Label(infoObject, "Label_Tip", "").gameObject;
			info.m_ObjSelected = Child(infoObject, "Selected");
			info.m_labelItemName = Label(infoObject, "Label_ItemName", "");
			info.m_ObjItemNameLine = Child(infoObject, "ItemNameLine");
			info.m_labelItemDesc = Label(infoObject, "Label_ItemDesc", "");
			info.m_btnMsgPurchase = Button(Child(infoObject, "Purchase"), "Button_Purchase", null, "").GetComponent<UIButtonMessage>();
			GameObject use = Button(Child(infoObject, "Use"), "Button_Use", null, "");
			info.m_btnMsgUse = use.GetComponent<UIButtonMessage>();
			info.m_imageButtonUse = use.AddComponent<UIImageButton>();
			info.m_spriteUse = use.GetComponentInChildren<UISprite>();
			info.m_labelUse = use.GetComponentInChildren<UILabel>();
			List<UINewLobby_LobbyItem> list = new List<UINewLobby_LobbyItem>();
			foreach (string tid in AssetTable.Instance.m_ItemTable.m_lobbyItemTidList)
			{
				GameObject slot = Button(items, "Item_" + tid, null, "OnSelectLobbyItem");
				UINewLobby_LobbyItem item = slot.AddComponent<UINewLobby_LobbyItem>();
				item.m_tid = tid;
				item.m_usageCondition = Asset_Common.ItemUsageCondition.eStartPlay;
				item.m_goLock = Child(slot, "Lock");
				item.m_itemCommon = slot.AddComponent<UINewLobby_LobbyItemCommon>();
				item.m_labelItemName = Label(slot, "Label_ItemName", "");
				item.m_goItemCountMark = Child(slot, "CountMark");
				item.m_labelItemCount = Label(item.m_goItemCountMark, "Label_ItemCount", "");
				item.m_goItemSelectMark = Child(slot, "SelectMark");
				item.m_goItemUseMark = Child(slot, "UseMark");
				item.m_goComingSoon = Child(slot, "ComingSoon");
				item.m_goItemInfo = infoObject;
				item.m_itemInfo = info;
				list.Add(item);
			}
			control.m_lobbyItemList = list.ToArray();
		}

		// A slot of the ready panel that opens the selector at its tab.
		static GameObject SelectorTab(GameObject parent, string name, Asset_Common.SelectItem type)
		{
			GameObject tab = Button(parent, name, null, null);
			tab.AddComponent<SelectorTabMessage>().m_type = type;
			return tab;
		}

		/// <summary>
		/// What a slot of the ready panel does when tapped, as the scene's state machine on it does (PlayMaker's graphs
		/// are not in the project): it opens the selector at the slot's tab (UINewLobby_Selector_Helper.ActiveDetail).
		/// </summary>
		public class SelectorTabMessage : MonoBehaviour
		{
			public Asset_Common.SelectItem m_type;

			void OnClick()
			{
				UILobbyManager.Instance.m_SelectorHelper.ActiveDetail(m_type);
			}
		}

		// ----- e: the selector (characters, jetpacks, bots: their grids of slots; select, buy, level up) -----

		static void BuildSelector(GameObject root, UILobbyManager manager)
		{
			GameObject go = Panel(root, "Panel_StageReadySelect", PanelType.Lobby_StageReadySelect);
			UINewLobby_Selector_Helper selector = go.AddComponent<UINewLobby_Selector_Helper>();
			manager.m_SelectorHelper = selector;
			selector.m_boxCollider = Touch(go, "BoxCollider");
			GameObject close = Button(go, "Button_Close", go, "OnBackButton");
			close.AddComponent<DerivedPanelMessage>().m_PanelType = PanelType.Lobby_StageReadySelect;
			close.GetComponent<DerivedPanelMessage>().m_MessageType = DerivedPanelMessage.MessageType.Close;

			// The tabs (on, locked) and their labels.
			selector.m_onTabChar = Child(SelectorTab(go, "Tab_Character", Asset_Common.SelectItem.eCharacter), "On");
			GameObject tabJetpack = SelectorTab(go, "Tab_Jetpack", Asset_Common.SelectItem.eJetpack);
			selector.m_onTabJetpack = Child(tabJetpack, "On");
			selector.m_LockTabJetpack = Child(tabJetpack, "Lock");
			selector.m_LockTabJetpackLabel = Label(tabJetpack, "Label_Lock", "").gameObject;
			selector.m_onLabelJetpack = Label(tabJetpack, "Label_On", "");
			GameObject tabBot = SelectorTab(go, "Tab_Bot", Asset_Common.SelectItem.eFirstBot);
			selector.m_onTabeBot = Child(tabBot, "On");
			selector.m_LockTabBot = Child(tabBot, "Lock");
			selector.m_onLabelBot = Label(tabBot, "Label_On", "");
			selector.m_boxCollCharacter = selector.m_onTabChar.transform.parent.GetComponent<BoxCollider>();
			selector.m_boxCollJetPack = tabJetpack.GetComponent<BoxCollider>();
			selector.m_boxCollBot = tabBot.GetComponent<BoxCollider>();

			// The detail of the selected character (name, picture, life, skill) and jetpack (name, level, skill).
			int slots = 0;
			foreach (Asset_CharacterData data in AssetTable.Instance.m_charTable.m_charDic.Values)
				slots = Math.Max(slots, (int)data.m_slot + 1);
			selector.m_CharBG = Child(go, "CharBG");
			selector.m_CharInfo = Child(go, "CharInfo");
			selector.m_CharName = Label(selector.m_CharInfo, "Label_CharName", "");
			selector.m_CharIcon = Add<UISprite>(selector.m_CharInfo, "Sprite_CharIcon");
			selector.m_CharRatio = Ratios(slots);
			selector.m_HeartList = Objects(selector.m_CharInfo, "Heart", 5);
			selector.m_HalfHeartList = Objects(selector.m_CharInfo, "HalfHeart", 5);
			selector.m_labelCharSkill = Label(selector.m_CharInfo, "Label_CharSkill", "");
			selector.m_buttonDetailChar = Touch(selector.m_CharInfo, "Button_DetailChar");

			selector.m_JetInfo = Child(go, "JetInfo");
			selector.m_JetNoneObj = Child(selector.m_JetInfo, "None");
			selector.m_labelnoneSelectJet = Label(selector.m_JetNoneObj, "Label_NoneSelect", "");
			selector.m_JetSelectInfoObj = Child(selector.m_JetInfo, "SelectInfo");
			selector.m_JetSelectObj = selector.m_JetSelectInfoObj;
			selector.m_JetNameObj = Child(selector.m_JetSelectInfoObj, "Name");
			selector.m_JetName = Label(selector.m_JetNameObj, "Label_JetName", "");
			selector.m_JetIcon = Add<UISprite>(selector.m_JetSelectInfoObj, "Sprite_JetIcon");
			selector.m_buttonDetailJet = Touch(selector.m_JetSelectInfoObj, "Button_DetailJet");
			selector.m_JetDatailBtn = selector.m_buttonDetailJet.GetComponentInChildren<UISprite>();
			selector.m_ChargeList = Components<UISprite>(selector.m_JetSelectInfoObj, "Sprite_Charge", 5);
			selector.m_labelJetSkill = Label(selector.m_JetSelectInfoObj, "Label_JetSkill", "");
			selector.m_DifficultList = Objects(selector.m_JetSelectInfoObj, "Difficult", 5);
			selector.m_JetLevelUpHelper = LevelHelper(selector.m_JetSelectInfoObj, "JetLevel", AssetTable.Instance.m_gearTable.GetLevelDataCount());

			// The lists of characters, jetpacks and bots: each shown (its alpha) by the selector as its tab is chosen,
			// over the selector panel.
			GameObject lists = Child(root, "Selector");

			// Characters
			GameObject charPanel = Child(lists, "Panel_Char");
			UINewLobby_Selector_Char selectChar = charPanel.AddComponent<UINewLobby_Selector_Char>();
			selector.m_SelectorCharacter = selectChar;
			manager.m_uiNewSelectorChar = selectChar;
			selectChar.m_uiPanelChar = charPanel.AddComponent<UIPanel>();
			selectChar.m_uiPanelChar.alpha = 0.0f;
			GameObject charGrid = Grid(charPanel, "Char", out UIDraggablePanel charDrag);
			UINewLobby_Char_Grid chars = charGrid.AddComponent<UINewLobby_Char_Grid>();
			chars.m_grid = charGrid.GetComponent<UIGrid>();
			chars.m_draggablePanel = charDrag;
			selectChar.m_charGrid = chars;
			chars.m_charSlotPrefab = Prefab("Slot_Char", slot =>
			{
				UINewLobby_Char_SlotHelper helper = slot.AddComponent<UINewLobby_Char_SlotHelper>();
				helper.m_spriteCharIcon = Button(slot, "Button_Icon", slot, "SelectSlot").AddComponent<UISprite>();
				GameObject own = Button(slot, "Button_OwnIcon", slot, "SelectSlot");
				UIButtonMessage active = own.AddComponent<UIButtonMessage>();
				active.target = slot;
				active.functionName = "RefreshSlotActive";
				helper.m_spriteCharOwnIcon = own.AddComponent<UISprite>();
				helper.m_selectedObj = Child(slot, "Selected");
				helper.m_selectObj = Child(slot, "Select");
				helper.m_ObjBtnBg = Child(slot, "ButtonBg");
				helper.m_ObjBuy = Child(slot, "Tween");
				helper.m_ObjBuy.AddComponent<TweenScale>().enabled = false;
				helper.m_buttonCash = Button(helper.m_ObjBuy, "Button_Cash", slot, "ButtonCash").GetComponent<UIButtonMessage>();
				helper.m_labelCash = Label(helper.m_buttonCash.gameObject, "Label_Cash", "");
				helper.m_buttonMoney = Button(helper.m_ObjBuy, "Button_Money", slot, "ButtonMoney").GetComponent<UIButtonMessage>();
				helper.m_labelMoney = Label(helper.m_buttonMoney.gameObject, "Label_Money", "");
				helper.m_buttonBuy = Button(helper.m_ObjBuy, "Button_Buy", slot, "ButtonBuy").GetComponent<UIButtonMessage>();
				helper.m_buttonUse = Touch(slot, "Button_Use");
				helper.m_ObjLock = Child(slot, "Lock");
				helper.m_labelOpen = Label(helper.m_ObjLock, "Label_Open", "");
			}).transform;

			// Jetpacks
			GameObject jetPanel = Child(lists, "Panel_Jetpack");
			UINewLobby_Selector_Jetpack selectJet = jetPanel.AddComponent<UINewLobby_Selector_Jetpack>();
			selector.m_SelectorJetpack = selectJet;
			manager.m_uiNewSelectorJetpack = selectJet;
			selectJet.m_uiPanelJetpack = jetPanel.AddComponent<UIPanel>();
			selectJet.m_uiPanelJetpack.alpha = 0.0f;
			GameObject jetGrid = Grid(jetPanel, "Jetpack", out UIDraggablePanel jetDrag);
			UINewLobby_Jetpack_Grid jets = jetGrid.AddComponent<UINewLobby_Jetpack_Grid>();
			jets.m_grid = jetGrid.GetComponent<UIGrid>();
			jets.m_draggablePanel = jetDrag;
			selectJet.m_jetGrid = jets;
			jets.m_jetpackSlotPrefab = Prefab("Slot_Jetpack", slot =>
			{
				UINewLobby_Jetpack_SlotHelper helper = slot.AddComponent<UINewLobby_Jetpack_SlotHelper>();
				helper.m_spriteJetpackIcon = Button(slot, "Button_Icon", slot, "SelectSlot").AddComponent<UISprite>();
				GameObject own = Button(slot, "Button_OwnIcon", slot, "SelectSlot");
				UIButtonMessage active = own.AddComponent<UIButtonMessage>();
				active.target = slot;
				active.functionName = "RefreshSlotActive";
				helper.m_spriteOwnIcon = own.AddComponent<UISprite>();
				helper.m_selectedObj = Child(slot, "Selected");
				helper.m_selectObj = Child(slot, "Select");
				helper.m_ObjBtnBg = Child(slot, "ButtonBg");
				helper.m_ObjBuy = Child(slot, "Tween");
				helper.m_ObjBuy.AddComponent<TweenScale>().enabled = false;
				helper.m_buttonCash = Button(helper.m_ObjBuy, "Button_Cash", slot, "ButtonCash").GetComponent<UIButtonMessage>();
				helper.m_labelCash = Label(helper.m_buttonCash.gameObject, "Label_Cash", "");
				helper.m_buttonMoney = Button(helper.m_ObjBuy, "Button_Money", slot, "ButtonMoney").GetComponent<UIButtonMessage>();
				helper.m_labelMoney = Label(helper.m_buttonMoney.gameObject, "Label_Money", "");
				helper.m_buttonBuy = Button(helper.m_ObjBuy, "Button_Buy", slot, "ButtonBuy").GetComponent<UIButtonMessage>();
				helper.m_buttonUse = Touch(slot, "Button_Use");
				helper.m_ObjLock = Child(slot, "Lock");
				helper.m_labelOpen = Label(helper.m_ObjLock, "Label_Open", "");
			}).transform;

			// Bots: the bot grid and the two bot slots.
			GameObject botPanel = Child(lists, "Panel_Bot");
			UINewLobby_Selector_Bot selectBot = botPanel.AddComponent<UINewLobby_Selector_Bot>();
			selector.m_SelectorBot = selectBot;
			manager.m_uiNewSelectorBot = selectBot;
			selectBot.m_uiPanelBot = botPanel.AddComponent<UIPanel>();
			selectBot.m_uiPanelBot.alpha = 0.0f;
			GameObject botGrid = Grid(botPanel, "Bot", out UIDraggablePanel botDrag);
			UINewLobby_Bot_Grid bots = botGrid.AddComponent<UINewLobby_Bot_Grid>();
			bots.m_grid = botGrid.GetComponent<UIGrid>();
			bots.m_draggablePanel = botDrag;
			selectBot.m_botGrid = bots;
			bots.m_botSlotPrefab = Prefab("Slot_Bot", slot =>
			{
				UINewLobby_Bot_SlotHelper helper = slot.AddComponent<UINewLobby_Bot_SlotHelper>();
				helper.m_spriteBotIcon = Add<UISprite>(slot, "Sprite_BotIcon");
				helper.m_labelName = Label(slot, "Label_Name", "");
				GameObject locked = Child(slot, "Lock");
				UINewLobby_Bot_Slot_LockHelper lockHelper = locked.AddComponent<UINewLobby_Bot_Slot_LockHelper>();
				helper.m_lockHelper = lockHelper;
				lockHelper.m_ObjBuy = Child(locked, "Tween");
				lockHelper.m_ObjBuy.AddComponent<TweenScale>().enabled = false;
				lockHelper.m_ObjBtnCash = Button(lockHelper.m_ObjBuy, "Button_Cash", locked, "BtnCash").GetComponent<UIButtonMessage>();
				lockHelper.m_textCash = Label(lockHelper.m_ObjBtnCash.gameObject, "Label_Cash", "");
				lockHelper.m_ObjBtnMoney = Button(lockHelper.m_ObjBuy, "Button_Money", locked, "BtnBuyMoney").GetComponent<UIButtonMessage>();
				lockHelper.m_textMoney = Label(lockHelper.m_ObjBtnMoney.gameObject, "Label_Money", "");
				lockHelper.m_ObjBtnBuy = Button(lockHelper.m_ObjBuy, "Button_Buy", locked, "BtnBuy").GetComponent<UIButtonMessage>();
				lockHelper.m_panelOpen = Add<UIPanel>(locked, "Panel_Open");
				lockHelper.m_tweenAlphaOpen = lockHelper.m_panelOpen.gameObject.AddComponent<TweenAlpha>();
				lockHelper.m_tweenAlphaOpen.enabled = false;
				lockHelper.m_textOpen = Label(lockHelper.m_panelOpen.gameObject, "Label_Open", "");
				lockHelper.m_textBuff = Label(locked, "Label_Buff", "");
				lockHelper.m_ObjLevel = Child(locked, "Level");
				GameObject unlocked = Child(slot, "UnLock");
				UINewLobby_Bot_Slot_UnlockHelper unlockHelper = unlocked.AddComponent<UINewLobby_Bot_Slot_UnlockHelper>();
				helper.m_unlockHelper = unlockHelper;
				unlockHelper.m_ObjBtnUp = Button(unlocked, "Button_LevelUp", unlocked, "BtnLevelUp");
				unlockHelper.m_imgDetail = Button(unlocked, "Button_Detail", unlocked, "BtnDetail").GetComponentInChildren<UISprite>();
				unlockHelper.m_ObjLevel = Child(unlocked, "Level");
				unlockHelper.m_textLevel = Label(unlockHelper.m_ObjLevel, "Label_Level", "");
				unlockHelper.m_ObjLevelGrade = Child(unlocked, "LevelGrade");
				unlockHelper.m_arrObjGrade = Objects(unlockHelper.m_ObjLevelGrade, "Grade", 5);
				unlockHelper.m_ObjMaster = Child(unlocked, "Master");
				unlockHelper.m_textBuff = Label(unlocked, "Label_Buff", "");
				unlockHelper.m_ObjBtnSelect = Button(unlocked, "Button_Select", unlocked, "BtnSelect");
				unlockHelper.m_ImgBtnSelect = unlockHelper.m_ObjBtnSelect.GetComponentInChildren<UISprite>();
				unlockHelper.m_TextBtnSelect = unlockHelper.m_ObjBtnSelect.GetComponentInChildren<UILabel>();
				unlockHelper.m_ObjSelected = Child(unlocked, "Selected");
				unlockHelper.m_textNumber = Label(unlocked, "Label_Number", "");
			}).transform;

			GameObject botSlots = Child(botPanel, "BotSlots");
			UINewLobby_Selector_Bot_Helper botHelper = botSlots.AddComponent<UINewLobby_Selector_Bot_Helper>();
			selectBot.m_botHelper = botHelper;
			botHelper.m_NoneMyBotObj = Child(botSlots, "NoneMyBot");
			botHelper.m_buttonFst = Touch(botSlots, "Button_Bot1");
			botHelper.m_LockFstObj = Child(botHelper.m_buttonFst, "Lock");
			botHelper.m_UnLockFstObj = Child(botHelper.m_buttonFst, "UnLock");
			botHelper.m_FstBotLevel = Child(botHelper.m_UnLockFstObj, "Level");
			botHelper.m_labelFstLevel = Label(botHelper.m_FstBotLevel, "Label_Level", "");
			botHelper.m_FstBot = Add<UISprite>(botHelper.m_UnLockFstObj, "Sprite_Bot");
			botHelper.m_FstBotName = Label(botHelper.m_UnLockFstObj, "Label_Name", "");
			botHelper.m_labelSelectFstBot = Label(botHelper.m_UnLockFstObj, "Label_Select", "");
			botHelper.m_SelectedFstBot = Child(botHelper.m_UnLockFstObj, "Selected");
			botHelper.m_SelectEffectFstBot = Child(botHelper.m_UnLockFstObj, "SelectEffect");
			botHelper.m_FstBotClear = Touch(botSlots, "Button_ClearBot1");
			botHelper.m_FstSkill = Add<UIPanel>(botSlots, "Panel_FstSkill");
			botHelper.m_FstSkill.alpha = 0.0f;
			botHelper.m_labelFstSkill = Label(botHelper.m_FstSkill.gameObject, "Label_Skill", "");
			botHelper.m_labelFstSkillLock1 = Label(botHelper.m_FstSkill.gameObject, "Label_SkillLock", "");
			botHelper.m_FstSkillLock2 = Child(botHelper.m_FstSkill.gameObject, "SkillLock");
			botHelper.m_buttonSnd = Touch(botSlots, "Button_Bot2");
			botHelper.m_LockSndObj = Child(botHelper.m_buttonSnd, "Lock");
			botHelper.m_UnLockSndObj = Child(botHelper.m_buttonSnd, "UnLock");
			botHelper.m_UnLockSndAniObj = Child(botHelper.m_buttonSnd, "UnLockAni");
			botHelper.m_SndBotLevel = Child(botHelper.m_UnLockSndObj, "Level");
			botHelper.m_labelSndLevel = Label(botHelper.m_SndBotLevel, "Label_Level", "");
			botHelper.m_SndBot = Add<UISprite>(botHelper.m_UnLockSndObj, "Sprite_Bot");
			botHelper.m_SndBotName = Label(botHelper.m_UnLockSndObj, "Label_Name", "");
			botHelper.m_labelSelectSndBot = Label(botHelper.m_UnLockSndObj, "Label_Select", "");
			botHelper.m_SelectedSndBot = Child(botHelper.m_UnLockSndObj, "Selected");
			botHelper.m_SelectEffectSndBot = Child(botHelper.m_UnLockSndObj, "SelectEffect");
			botHelper.m_SndBotClear = Touch(botSlots, "Button_ClearBot2");
			botHelper.m_SndSkill = Add<UIPanel>(botSlots, "Panel_SndSkill");
			botHelper.m_SndSkill.alpha = 0.0f;
			botHelper.m_labelSndSkill = Label(botHelper.m_SndSkill.gameObject, "Label_Skill", "");
			botHelper.m_labelSndSkillLock1 = Label(botHelper.m_SndSkill.gameObject, "Label_SkillLock", "");
			botHelper.m_SndSkillLock2 = Child(botHelper.m_SndSkill.gameObject, "SkillLock");
			botHelper.m_textLow = Label(botSlots, "Label_Low", "");
			botHelper.m_textHigh = Label(botSlots, "Label_High", "");
			botHelper.m_textBest = Label(botSlots, "Label_Best", "");
		}

		// The sizes of the characters' pictures, by the slot (kind) of character.
		static float[] Ratios(int count)
		{
			float[] ratios = new float[count];
			for (int i = 0; i < count; ++i)
				ratios[i] = 1.0f;
			return ratios;
		}

		// A level with its grade stars (one per level up to the maximum), its master mark and its "+" button.
		static UILevelHelper LevelHelper(GameObject parent, string name, int maxLevel)
		{
			GameObject go = Child(parent, name);
			UILevelHelper level = go.AddComponent<UILevelHelper>();
			level.m_ObjGrade = Child(go, "Grade");
			level.m_ObjGradeBg = Child(go, "GradeBg");
			level.m_arrObjGrade = Objects(level.m_ObjGrade, "Grade", maxLevel);
			level.m_textLevel = Label(go, "Label_Level", "");
			level.m_ObjMaster = Child(go, "Master");
			level.m_BtnUp = Button(go, "Button_Up", null, "");
			return level;
		}

		// ----- e: the level-up panel (a jetpack's or a bot's level up, a character's detail) -----

		static void BuildLevelUp(GameObject root, UILobbyManager manager)
		{
			GameObject go = Panel(root, "Panel_LevelUp", PanelType.Lobby_LevelUp);
			UINewLobby_LevelUpHelper levelUp = go.AddComponent<UINewLobby_LevelUpHelper>();
			manager.m_uiLevelUpHelper = levelUp;
			levelUp.m_ObjCommon = Child(go, "Common");
			levelUp.m_ObjLevel = Child(levelUp.m_ObjCommon, "Level");
			levelUp.m_textLevel = Label(levelUp.m_ObjLevel, "Label_Level", "");
			levelUp.m_ObjGrade = Child(levelUp.m_ObjCommon, "Grade");
			int grades = Math.Max(AssetTable.Instance.m_gearTable.GetLevelDataCount(), Shared.CGameDefine.MaxPetLevel);
			levelUp.m_arrObjGrade = Objects(levelUp.m_ObjGrade, "Grade", grades);
			levelUp.m_ObjMaster = Child(levelUp.m_ObjCommon, "Master");
			levelUp.m_ObjLevel_Current = Child(levelUp.m_ObjCommon, "LevelCurrent");
			levelUp.m_textLevel_Current = Label(levelUp.m_ObjLevel_Current, "Label_Level", "");
			levelUp.m_textBuff_Current = Label(levelUp.m_ObjLevel_Current, "Label_Buff", "");
			levelUp.m_ObjLevelUp = Child(levelUp.m_ObjCommon, "LevelUp");
			levelUp.m_ObjLevel_Next = Child(levelUp.m_ObjLevelUp, "LevelNext");
			levelUp.m_textLevel_Next = Label(levelUp.m_ObjLevel_Next, "Label_Level", "");
			levelUp.m_textBuff_Next = Label(levelUp.m_ObjLevel_Next, "Label_Buff", "");
			levelUp.m_imgBg_Next = Add<UISprite>(levelUp.m_ObjLevel_Next, "Sprite_Bg");
			levelUp.m_ObjLevel_Max = Child(levelUp.m_ObjCommon, "LevelMax");
			levelUp.m_textBuff_Max = Label(levelUp.m_ObjLevel_Max, "Label_Buff", "");
			levelUp.m_ObjClose = Button(go, "Button_Close", go, "BtnClose");

			GameObject bot = Child(go, "Bot");
			UILevelup_BotHelper botHelper = bot.AddComponent<UILevelup_BotHelper>();
			levelUp.m_BotHelper = botHelper;
			botHelper.m_textName = Label(bot, "Label_Name", "");
			botHelper.m_imgBot = Add<UISprite>(bot, "Sprite_Bot");
			botHelper.m_detailContentPanel = Add<UIPanel>(bot, "Panel_Detail");
			botHelper.m_textDetail = Label(botHelper.m_detailContentPanel.gameObject, "Label_Detail", "");
			botHelper.m_ButtonLevelUp = Button(bot, "Button_LevelUp", bot, "BtnLevelUp");
			botHelper.m_textGold = Label(botHelper.m_ButtonLevelUp, "Label_Gold", "");
			botHelper.m_textLowCount = Label(bot, "Label_LowCount", "");
			botHelper.m_textHighCount = Label(bot, "Label_HighCount", "");
			botHelper.m_textBestCount = Label(bot, "Label_BestCount", "");
			botHelper.m_LevelUpAniHelper = LevelUpAni(bot);

			GameObject gear = Child(go, "Gear");
			UILevelup_GearHelper gearHelper = gear.AddComponent<UILevelup_GearHelper>();
			levelUp.m_GearHelper = gearHelper;
			gearHelper.m_textName = Label(gear, "Label_Name", "");
			gearHelper.m_imgGear = Add<UISprite>(gear, "Sprite_Gear");
			gearHelper.m_detailContentPanel = Add<UIPanel>(gear, "Panel_Detail");
			gearHelper.m_textDetail = Label(gearHelper.m_detailContentPanel.gameObject, "Label_Detail", "");
			gearHelper.m_ButtonLevelUp = Button(gear, "Button_LevelUp", gear, "BtnLevelUp");
			gearHelper.m_textGold = Label(gearHelper.m_ButtonLevelUp, "Label_Gold", "");
			gearHelper.m_LevelUpAniHelper = LevelUpAni(gear);

			GameObject character = Child(go, "Character");
			UILevelup_CharacterHelper charHelper = character.AddComponent<UILevelup_CharacterHelper>();
			levelUp.m_CharacterHelper = charHelper;
			charHelper.m_textName = Label(character, "Label_Name", "");
			charHelper.m_imgCharacter = Add<UISprite>(character, "Sprite_Character");
			charHelper.m_detailContentPanel = Add<UIPanel>(character, "Panel_Detail");
			charHelper.m_textDetail = Label(charHelper.m_detailContentPanel.gameObject, "Label_Detail", "");
			int slots = 0;
			foreach (Asset_CharacterData data in AssetTable.Instance.m_charTable.m_charDic.Values)
				slots = Math.Max(slots, (int)data.m_slot + 1);
			charHelper.m_CharacterRatio = Ratios(slots);
		}

		static UILevelup_AniHelper LevelUpAni(GameObject parent)
		{
			UILevelup_AniHelper ani = Add<UILevelup_AniHelper>(parent, "LevelUpAni");
			ani.m_goEffect = Child(ani.gameObject, "Effect");
			TweenScale tween = ani.m_goEffect.AddComponent<TweenScale>();
			tween.enabled = false;
			ani.m_tweens = new UITweener[] { tween };
			return ani;
		}

		// ----- f: team skills (a group per skill set, a slot per skill) and a skill's detail -----

		static void BuildTeamSkill(GameObject root, UILobbyManager manager)
		{
			GameObject go = Panel(root, "Panel_TeamSkill", PanelType.Lobby_TeamSkill);
			Button(go, "Button_Close", null, null).AddComponent<SelectMode>().m_mode = eModeType.SelectMode;
			GameObject grid = Grid(go, "Skill", out UIDraggablePanel drag);
			SkillSlotControl control = grid.transform.parent.gameObject.AddComponent<SkillSlotControl>();
			manager.m_SkillSlotContorl = control;
			control.m_Grid = grid.GetComponent<UIGrid>();
			control.m_boxColliderUI = Touch(go, "BoxCollider");
			control.m_boxColliderUIDrag = Touch(drag.gameObject, "BoxColliderDrag");

			// A group prefab for each count of skills in a set (two or more).
			int most = 2;
			int levels = 1;
			foreach (SkillSet set in SkillManager.GetInstance().GetSkillSet().Values)
			{
				most = Math.Max(most, set.SkillList.Count);
				foreach (Skill one in set.SkillList)
					levels = Math.Max(levels, one.MaxLevel);
			}
			control.m_PrefabSkill = new GameObject[most - 1];
			for (int count = 2; count <= most; ++count)
			{
				int skills = count;
				control.m_PrefabSkill[count - 2] = Prefab("SkillGroup" + count, group =>
				{
					SkillGroup helper = group.AddComponent<SkillGroup>();
					helper.m_LabelTitle = Label(group, "Label_Title", "");
					helper.m_GameObjectStar = Child(group, "Star");
					helper.m_LabelStar = Label(helper.m_GameObjectStar, "Label_Star", "");
					helper.m_SkillSlots = new SkillSlot[skills];
					for (int i = 0; i < skills; ++i)
					{
						GameObject slot = Child(group, "Skill" + (i + 1));
						SkillSlot skill = slot.AddComponent<SkillSlot>();
						skill.m_LabelName = Label(slot, "Label_Name", "");
						skill.m_LabelDesc = Label(slot, "Label_Desc", "");
						skill.m_SprtieMainIcon = Add<UISprite>(slot, "Sprite_Icon");
						skill.m_GameobjectMaster = Child(slot, "Master");
						skill.m_GameobjectPrice = Child(slot, "Price");
						skill.m_LabelMoney = Label(skill.m_GameobjectPrice, "Label_Money", "");
						skill.m_SpriteMoney = Add<UISprite>(skill.m_GameobjectPrice, "Sprite_Money");
						skill.m_GameobjectLevelBar = Child(slot, "LevelBar");
						skill.m_SkillLevel = skill.m_GameobjectLevelBar.AddComponent<SkillLevel>();
						skill.m_SkillLevel.m_SpriteSets = new SkillLevel.LevelSpriteSet[levels];
						for (int j = 0; j < levels; ++j)
						{
							skill.m_SkillLevel.m_SpriteSets[j].SpriteOn = Add<UISprite>(skill.m_GameobjectLevelBar, "Sprite_On" + (j + 1));
							skill.m_SkillLevel.m_SpriteSets[j].SpriteOff = Add<UISprite>(skill.m_GameobjectLevelBar, "Sprite_Off" + (j + 1));
							skill.m_SkillLevel.m_SpriteSets[j].SpriteOn.gameObject.SetActive(false);
						}
						skill.m_GameObjectDetail = Button(slot, "Button_Detail", slot, "ShowInfo");
						skill.m_GameObjectDetail.AddComponent<UIDragPanelContents>();
						skill.m_tweenButton = Child(skill.m_GameobjectPrice, "Tween");
						skill.m_tweenButton.AddComponent<TweenScale>().enabled = false;
						skill.m_priceButton = Button(skill.m_tweenButton, "Button_Price", slot, "CheckPrice");
						skill.m_buyButton = Button(skill.m_tweenButton, "Button_Buy", slot, "BuyPrice");
						helper.m_SkillSlots[i] = skill;
					}
				});
			}

			GameObject detail = Panel(root, "Panel_TeamSkillDetailInfo", PanelType.Lobby_TeamSkillDetailInfo);
			SkillInfo_Helper info = detail.AddComponent<SkillInfo_Helper>();
			manager.m_SkillInfoHelper = info;
			info.m_SpriteIcon = Add<UISprite>(detail, "Sprite_Icon");
			info.m_SpriteBG = Add<UISprite>(detail, "Sprite_BG");
			info.m_LabelName = Label(detail, "Label_Name", "");
			info.m_LabelLevel = Label(detail, "Label_Level", "");
			info.m_LabelDesc = Label(detail, "Label_Desc", "");
			Button(detail, "Button_Close", null, null).AddComponent<DerivedPanelMessage>().m_MessageType = DerivedPanelMessage.MessageType.Close;
			detail.transform.Find("Button_Close").GetComponent<DerivedPanelMessage>().m_PanelType = PanelType.Lobby_TeamSkillDetailInfo;
		}

		// ----- g: the loading shown on the way to the Play scene -----

		static void BuildLoading(GameObject root, UILobbyManager manager)
		{
			GameObject go = Panel(root, "Panel_Loading", PanelType.Lobby_Loading);
			Loading_Helper loading = go.AddComponent<Loading_Helper>();
			manager.m_LoadingHelper = loading;
			loading.m_FadeTime = 0.5f;
			loading.m_TextTip = Label(go, "Label_Tip", "");
			loading.m_texture = Add<UITexture>(go, "Texture");
			manager.m_LoadingSlider = Add<UISlider>(go, "Slider_Loading");
			// The selected character, jetpack and bots shown while loading.
			loading.m_loadingCharacter = new LoadingUI_Character { m_ObjHeartChar = Objects(Child(go, "Character"), "Heart", 5) };
			GameObject jetpack = Child(go, "Jetpack");
			loading.m_loadingJetpack = new LoadingUI_Jetpack { m_imgChargingJet = Components<UISprite>(jetpack, "Sprite_Charge", 5), m_ObjDifficultList = Objects(jetpack, "Difficult", 5) };
			loading.m_loadingBot = new LoadingUI_Bot();
			loading.m_laodingBotTwo = new LoadingUI_BotTwo();
		}

		// ----- a: the reward window (level up, presents in the mailbox) -----

		static void BuildReward(GameObject root, UILobbyManager manager)
		{
			GameObject go = Panel(root, "Panel_Reward", PanelType.Lobby_Reward);
			UINewlobby_Reward_Helper reward = go.AddComponent<UINewlobby_Reward_Helper>();
			manager.m_RewardHelper = reward;
			reward.m_goLevelUp = Child(go, "LevelUp");
			reward.m_labelLevel = Label(reward.m_goLevelUp, "Label_Level", "");
			reward.m_goMail = Child(go, "Mail");
			reward.m_labelMailCount = Label(reward.m_goMail, "Label_MailCount", "");
			Button(go, "Button_Close", go, "Close");
		}

		// ----- the jetpack's movie (from the selector's jetpack detail button) and the mission advice -----

		static void BuildJetpackMovie(GameObject root, UILobbyManager manager)
		{
			GameObject go = Panel(root, "Panel_JetpackMovie", PanelType.Lobby_Jetpack_Movie);
			Jetpack_Movie_Helper movie = go.AddComponent<Jetpack_Movie_Helper>();
			movie.m_Warning = Child(go, "Warning");
			movie.m_MovieHelper = Add<Movie_Helper>(go, "Movie");
			movie.m_Label = Label(go, "Label_Text", "");
			movie.m_LabelName = Label(go, "Label_Name", "");
			Button(go, "Button_Close", go, "Close");

			GameObject advice = Panel(root, "Panel_MissionAdvice", PanelType.Lobby_Mission_Advice);
			Label(advice, "Label_Advice", "");
			Button(advice, "Button_Close", null, null).AddComponent<DerivedPanelMessage>().m_MessageType = DerivedPanelMessage.MessageType.Close;
			advice.transform.Find("Button_Close").GetComponent<DerivedPanelMessage>().m_PanelType = PanelType.Lobby_Mission_Advice;
		}

		// ----- the dialog scenes (the prologue, a stage's start dialog) -----

		// ----- h: quests, the daily and new daily events, the roulette -----

		static void BuildQuest(GameObject root, UILobbyManager manager)
		{
			GameObject go = Panel(root, "Panel_Quest", PanelType.Lobby_Quest);
			UINewLobby_Quest_Helper quest = go.AddComponent<UINewLobby_Quest_Helper>();
			manager.m_uiQuestHelper = quest;
			quest.m_labelRemainTime = Label(go, "Label_RemainTime", "");
			Button(go, "Button_Close", null, null).AddComponent<SelectMode>().m_mode = eModeType.SelectMode;
			GameObject grid = Grid(go, "Quest", out quest.m_draggablePanel);
			quest.m_DragPanel = quest.m_draggablePanel.gameObject;
			quest.m_grid = grid.GetComponent<UIGrid>();
			// A quest's slot: its picture, title, goal and count, its rewards (exp, cash and gold, by
			// UINewLobby_QuestSlot_Helper.eRewardType), the stamp of a done quest, and the button to which the quest's
			// state gives its message (BtnIssue: go and play it; BtnReward: take the reward).
			quest.m_questSlot = Prefab("Slot_Quest", slot =>
			{
				UINewLobby_QuestSlot_Helper helper = slot.AddComponent<UINewLobby_QuestSlot_Helper>();
				helper.m_spriteBg = Add<UISprite>(slot, "Sprite_Bg");
				helper.m_spriteIconBg = Add<UISprite>(slot, "Sprite_IconBg");
				helper.m_spriteIcon = Add<UISprite>(slot, "Sprite_Icon");
				helper.m_labelTitle = Label(slot, "Label_Title", "");
				helper.m_labelDetail = Label(slot, "Label_Detail", "");
				helper.m_labelCount = Label(slot, "Label_Count", "");
				helper.m_labelVip = Label(slot, "Label_Vip", "");
				helper.m_quest = Child(slot, "Quest");
				helper.m_button = Button(helper.m_quest, "Button_Quest", slot, "");
				helper.m_messageButton = helper.m_button.GetComponent<UIButtonMessage>();
				helper.m_spriteButton = helper.m_button.transform.Find("Background").GetComponent<UISprite>();
				helper.m_labelButton = helper.m_button.transform.Find("Label").GetComponent<UILabel>();
				helper.m_labelReward = Label(slot, "Label_Reward", "");
				int rewards = (int)UINewLobby_QuestSlot_Helper.eRewardType.Max;
				helper.m_reward = new GameObject[rewards];
				helper.m_spriteReward = new UISprite[rewards];
				helper.m_labelRewardValue = new UILabel[rewards];
				for (int i = 0; i < rewards; ++i)
				{
					helper.m_reward[i] = Child(slot, "Reward_" + (UINewLobby_QuestSlot_Helper.eRewardType)i);
					helper.m_spriteReward[i] = Add<UISprite>(helper.m_reward[i], "Sprite_Reward");
					helper.m_labelRewardValue[i] = Label(helper.m_reward[i], "Label_Value", "");
				}
				helper.m_complete = Add<UISprite>(slot, "Sprite_Complete");
				helper.m_complete.gameObject.SetActive(false);
			}).transform;
		}

		static void BuildDailyEvent(GameObject root, UILobbyManager manager)
		{
			GameObject go = Panel(root, "Panel_DailyEvent", PanelType.Lobby_DailyEvent);
			UINewLobby_DailyEventHelper daily = go.AddComponent<UINewLobby_DailyEventHelper>();
			manager.m_uiDailyEventHelper = daily;
			const int days = 7;
			daily.m_reward = Objects(go, "Reward", days);
			daily.m_rewardGet = Objects(go, "RewardGet", days);
			daily.m_labelDays = new UILabel[days];
			daily.m_labelCount = new UILabel[days];
			daily.m_spriteIcon = new UISprite[days];
			for (int i = 0; i < days; ++i)
			{
				daily.m_labelDays[i] = Label(daily.m_reward[i], "Label_Day", "");
				daily.m_labelCount[i] = Label(daily.m_reward[i], "Label_Count", "");
				daily.m_spriteIcon[i] = Add<UISprite>(daily.m_reward[i], "Sprite_Icon");
			}
			daily.m_labelRemainTime = Label(go, "Label_RemainTime", "");
			daily.m_buttonOk = Button(go, "Button_Ok", go, "Close");
		}

		static void BuildNewDailyEvent(GameObject root, UILobbyManager manager)
		{
			GameObject go = Panel(root, "Panel_NewDailyEvent", PanelType.Lobby_NewDailyEvent);
			UINewLobby_NewDailyEventHelper daily = go.AddComponent<UINewLobby_NewDailyEventHelper>();
			manager.m_uiNewDailyEventHelper = daily;
			const int days = 7;
			daily.m_reward = Objects(go, "Reward", days);
			daily.m_rewardGet = Objects(go, "RewardGet", days);
			// Each day's reward and its stamped copy hold the day, the count and the icon, found by their names.
			for (int i = 0; i < days; ++i)
			{
				foreach (GameObject reward in new[] { daily.m_reward[i], daily.m_rewardGet[i] })
				{
					Label(reward, "2 Label Local IC Day", "");
					Label(reward, "2 Label Local IC Count", "");
					Add<UISprite>(reward, "1 Sprite Icon");
				}
			}
			foreach (GameObject get in daily.m_rewardGet)
			{
				get.AddComponent<UIPanel>();
				get.AddComponent<TweenAlpha>().enabled = false;
				get.AddComponent<UICommon_TweenPunchScale2>();
			}
			daily.m_spriteAtlasLobby = Add<UISprite>(go, "Sprite_AtlasLobby");
			daily.m_spriteAtlasBot = Add<UISprite>(go, "Sprite_AtlasBot");
			daily.m_labelRemainTime = Label(go, "Label_RemainTime", "");
			daily.m_buttonOk = Button(go, "Button_Ok", go, "Close");
		}

		static void BuildRoulette(GameObject root, UILobbyManager manager)
		{
			GameObject go = Panel(root, "Panel_Roulette", PanelType.Lobby_Roulette);
			manager.m_uiRoulette = go;
			RouletteManager roulette = go.AddComponent<RouletteManager>();
			roulette.m_PanTransform = Child(go, "Pan").transform;
			roulette.m_Target = new Transform[8];
			for (int i = 0; i < roulette.m_Target.Length; ++i)
				roulette.m_Target[i] = Child(roulette.m_PanTransform.gameObject, "Target" + i).transform;
			// The dart falls on the won reward's target at the end of its throw (Attach).
			GameObject dart = Child(go, "Dart");
			roulette.m_Dart = dart.transform;
			roulette.m_DartOrignalParent = go.transform;
			roulette.m_DartSprite = dart.AddComponent<UISprite>();
			TweenPosition throwDart = dart.AddComponent<TweenPosition>();
			throwDart.enabled = false;
			throwDart.duration = 1.0f;
			throwDart.eventReceiver = go;
			throwDart.callWhenFinished = "Attach";
			dart.AddComponent<TweenScale>().enabled = false;
			dart.SetActive(false);
			// The spins left, shown on their own mark (hidden with it when none is left).
			roulette.m_TextCount = Label(Child(go, "Count"), "Label_Count", "");
			roulette.m_Button = Button(go, "Button_Begin", go, "Begin").transform;
			roulette.m_AudioList = Components<AudioSource>(go, "Audio", 3);
			roulette.m_SoundList = new string[3];
			roulette.m_ButtonClose = Button(go, "Button_Close", null, null);
			roulette.m_ButtonClose.AddComponent<SelectMode>().m_mode = eModeType.SelectMode;
			roulette.m_LoginButton = Button(go, "Button_Login", null, null);
			roulette.m_LoginButton.AddComponent<DerivedPanelMessage>().m_PanelType = PanelType.Lobby_Facebook;
			roulette.m_InviteButton = Button(go, "Button_Invite", root, "OnInviteButtonClicked");
		}

		// ----- i: the ranking change, the world challenge (latest and past season) -----

		static void BuildRanking(GameObject root, UILobbyManager manager)
		{
			GameObject go = Panel(root, "Panel_Ranking", PanelType.Lobby_Ranking);
			UINewLobby_RankingChange_Helper ranking = go.AddComponent<UINewLobby_RankingChange_Helper>();
			manager.m_uiRankingChangeHelper = ranking;
			ranking.m_ImgCheck = Child(Button(go, "Button_Facebook", go, "BtnFacebook"), "ImgCheck");
			ranking.m_stRankingUp = RankingUI(go, "RankingUp");
			ranking.m_stRankingDown = RankingUI(go, "RankingDown");
			Button(go, "Button_Close", go, "BtnClose");
		}

		// One side of the ranking change: the user who passed (up) or the friend passed (down).
		static stRankingUI RankingUI(GameObject parent, string name)
		{
			UIPanel panel = Add<UIPanel>(parent, name);
			panel.alpha = 0.0f;
			GameObject go = panel.gameObject;
			stRankingUI ui = new stRankingUI { m_panel = panel };
			ui.m_textRanking = Label(go, "Label_Ranking", "");
			ui.m_imgPhoto = Add<UISprite>(go, "Sprite_Photo");
			ui.m_textName = Label(go, "Label_Name", "");
			ui.m_ObjTween = Child(go, "Tween");
			ui.m_ObjTween.AddComponent<TweenPosition>().enabled = false;
			ui.m_ObjArrow = Child(go, "Arrow");
			ui.m_ObjArrow.SetActive(false);
			ui.m_ObjEffect = Child(go, "Effect");
			ui.m_ObjEffect.SetActive(false);
			ui.m_snsTexture = Add<SNSTexture>(go, "Texture_Photo");
			return ui;
		}

		static void BuildWorldChallenge(GameObject root, UILobbyManager manager)
		{
			GameObject go = Panel(root, "Panel_LatestWorldChallenge", PanelType.Lobby_LatestWorldChallenge);
			manager.m_WorldChallenge = WorldChallengePanel(go, false);
			Button(go, "Button_Close", null, null).AddComponent<SelectMode>().m_mode = eModeType.SelectMode;
			Button(go, "Button_PastRankList", go, "RequestPastRankList");

			// The rewards: the ranks' rewards (RankWeekRewardTable, a line each), the challenge rewards, the special
			// rewards and the grades, a tab each.
			GameObject achievement = Child(go, "Achievement");
			WorldChallenge_Achievement_Helper helper = achievement.AddComponent<WorldChallenge_Achievement_Helper>();
			manager.m_worldChallenge_Achievement = helper;
			string[] selects = { "Select_RankReward", "Select_ChallengeReward", "Select_SpecialReward", "Select_Grade" };
			helper.m_AchievementSet = new WorldChallenge_Achievement_Helper.AchievementSet[selects.Length];
			for (int i = 0; i < selects.Length; ++i)
			{
				GameObject button = Button(achievement, "Button_" + selects[i], achievement, selects[i]);
				helper.m_AchievementSet[i].Button = Child(button, "On");
				helper.m_AchievementSet[i].RewardType = Child(achievement, "Reward_" + selects[i].Substring(7));
			}
			GameObject rankRewards = helper.m_AchievementSet[0].RewardType;
			WorldChallenge_RankReward_Helper rankReward = rankRewards.AddComponent<WorldChallenge_RankReward_Helper>();
			int rewardLines = WorldChallengeManager.GetInstance().GetRewardList_Rank().Count;
			rankReward.m_LabelRank = new UILabel[rewardLines];
			rankReward.m_LabelReward = new UILabel[rewardLines];
			for (int i = 0; i < rewardLines; ++i)
			{
				GameObject line = Child(rankRewards, "Line" + (i + 1));
				rankReward.m_LabelRank[i] = Label(line, "Label_Rank", "");
				rankReward.m_LabelReward[i] = Label(line, "Label_Reward", "");
			}

			// The world challenge's quest: its progress, its reward and the button to take it.
			GameObject quest = Child(go, "ChallengeQuest");
			WorldChallenge_Quest_Helper questHelper = quest.AddComponent<WorldChallenge_Quest_Helper>();
			manager.m_WorldChallenge_Quest_Helper = questHelper;
			questHelper.m_GameobjectComplete = Child(quest, "Complete");
			questHelper.m_GameobjectProgress = Child(quest, "Progress");
			questHelper.m_LabelProgress = Label(questHelper.m_GameobjectProgress, "Label_Progress", "");
			questHelper.m_LabelContent = Label(questHelper.m_GameobjectProgress, "Label_Content", "");
			questHelper.m_SpriteReward = Add<UISprite>(questHelper.m_GameobjectProgress, "Sprite_Reward");
			questHelper.m_LabelReward = Label(questHelper.m_GameobjectProgress, "Label_Reward", "");
			questHelper.m_ButtonReward = Button(questHelper.m_GameobjectProgress, "Button_Reward", quest, "Request_Reward");
			questHelper.m_GameObjecRewardEffect = Child(questHelper.m_GameobjectProgress, "RewardEffect");
		}

		static void BuildPastWorldChallenge(GameObject root, UILobbyManager manager)
		{
			GameObject go = Panel(root, "Panel_PastWorldChallenge", PanelType.Lobby_PastWorldChallenge);
			manager.m_WorldChallenge_Past = WorldChallengePanel(go, true);
			Button(go, "Button_Close", go, "OnBackButton");
		}

		// A world challenge panel: the total and friends rank lists (a tab and a list each), my record and a ranker's
		// detail (base info, season and week, equipment, the season's tier), the week's reward and the button to take it.
		static WorldChallenge WorldChallengePanel(GameObject go, bool past)
		{
			WorldChallenge challenge = go.AddComponent<WorldChallenge>();
			challenge.m_Past = past;
			challenge.m_RankSet = new WorldChallenge.RankSet[2];
			string[] tabs = { "Total", "Friend" };
			for (int i = 0; i < tabs.Length; ++i)
			{
				GameObject tab = Button(go, "Button_" + tabs[i] + "Rank", go, i == 0 ? "SelectTotalRank" : "SelectFriendRank");
				challenge.m_RankSet[i].Button = Child(tab, "On");
				GameObject grid = Grid(go, tabs[i] + "Rank", out UIDraggablePanel drag);
				WorldChallenge_RankSlotControl control = drag.gameObject.AddComponent<WorldChallenge_RankSlotControl>();
				control.m_dragPanel = drag;
				control.m_Grid = grid.GetComponent<UIGrid>();
				control.m_PrefabRankSlot = RankSlotPrefab("Slot_Rank");
				control.m_PrefabCurtailSlot = Prefab("Slot_Curtail", slot => slot.AddComponent<UIPanel>());
				control.m_PrefabFacebookLogin = Prefab("Slot_FacebookLogin", slot =>
				{
					slot.AddComponent<UIPanel>();
					Button(slot, "Button_FacebookLogin", null, null).AddComponent<DerivedPanelMessage>().m_PanelType = PanelType.Lobby_Facebook;
				});
				control.m_PrefabFacebookInvite = Prefab("Slot_FacebookInvite", slot => slot.AddComponent<UIPanel>());
				control.m_MyRankSlot = RankSlot(drag.gameObject, "MyRankSlot");
				control.m_MyRankSlot.gameObject.SetActive(false);
				challenge.m_RankSet[i].SlotControl = control;
			}

			GameObject record = Child(go, "Record");
			challenge.m_Record = record.AddComponent<WorldChallenge_Record>();
			challenge.m_Record.m_WeekDay = Label(record, "Label_WeekDay", "");
			challenge.m_Record.m_WeekRank = Label(record, "Label_WeekRank", "");
			challenge.m_Record.m_WeekScore = Label(record, "Label_WeekScore", "");
			challenge.m_Record.m_WeekDistance = Label(record, "Label_WeekDistance", "");

			GameObject detail = Child(go, "Detail");
			WorldChallenge_Detail info = detail.AddComponent<WorldChallenge_Detail>();
			challenge.m_Detail = info;
			info.m_LabelName = Label(detail, "Label_Name", "");
			info.m_LabelLevel = Label(detail, "Label_Level", "");
			info.m_LabelFlagName = Label(detail, "Label_FlagName", "");
			info.m_SeasonRank = Label(detail, "Label_SeasonRank", "");
			info.m_SeasonScore = Label(detail, "Label_SeasonScore", "");
			info.m_SeasonDistance = Label(detail, "Label_SeasonDistance", "");
			info.m_WeekRank = Label(detail, "Label_WeekRank", "");
			info.m_WeekScore = Label(detail, "Label_WeekScore", "");
			info.m_WeekDistance = Label(detail, "Label_WeekDistance", "");
			// The ranker's equipment: the character, the jetpack and the two bots, each opening its detail.
			info.m_SpriteCharacter = Add<UISprite>(Button(detail, "Button_OpenCharacterDetail", detail, "OpenCharacterDetail"), "Sprite_Character");
			info.m_GameObjectJetpack = Button(detail, "Button_OpenJetpackDetail", detail, "OpenJetpackDetail");
			info.m_SpriteJetpack = Add<UISprite>(info.m_GameObjectJetpack, "Sprite_Jetpack");
			info.m_LabelLevelJetpack = Label(info.m_GameObjectJetpack, "Label_LevelJetpack", "");
			info.m_GameObjectBot1 = Button(detail, "Button_OpenBotDetail1", detail, "OpenBotDetail1");
			info.m_SpriteBot1 = Add<UISprite>(info.m_GameObjectBot1, "Sprite_Bot1");
			info.m_LabelLevelBot1 = Label(info.m_GameObjectBot1, "Label_LevelBot1", "");
			info.m_GameObjectBot2 = Button(detail, "Button_OpenBotDetail2", detail, "OpenBotDetail2");
			info.m_SpriteBot2 = Add<UISprite>(info.m_GameObjectBot2, "Sprite_Bot2");
			info.m_LabelLevelBot2 = Label(info.m_GameObjectBot2, "Label_LevelBot2", "");
			// The season's info: its number, rank and trophies, and the tier's emblem (a scale per tier group).
			Button(detail, "Button_ShowSeasonInfo", detail, "ShowSeasonInfo");
			info.m_panelSeasonInfo = Add<UIPanel>(detail, "Panel_SeasonInfo");
			info.m_panelSeasonInfo.alpha = 0.0f;
			GameObject seasonInfo = info.m_panelSeasonInfo.gameObject;
			WorldChallenge_Season_Helper season = seasonInfo.AddComponent<WorldChallenge_Season_Helper>();
			info.m_SeasonInfoHelper = season;
			season.m_LabelSeason = Label(seasonInfo, "Label_Season", "");
			season.m_LabelSeasonRank = Label(seasonInfo, "Label_SeasonRank", "");
			season.m_LabelSeasonRank_Percent = Label(seasonInfo, "Label_SeasonRank_Percent", "");
			season.m_LabelTrophy = Label(seasonInfo, "Label_Trophy", "");
			season.m_SpriteEmblem = Add<UISprite>(seasonInfo, "Sprite_Emblem");
			season.m_LabelNumber = Label(seasonInfo, "Label_Number", "");
			season.m_SpriteScale = new Vector3[5];
			for (int i = 0; i < season.m_SpriteScale.Length; ++i)
				season.m_SpriteScale[i] = Vector3.one;
			Button(seasonInfo, "Button_HideSeasonInfo", detail, "HideSeasonInfo");

			challenge.m_GameObjectReward = Child(go, "Reward");
			challenge.m_LabelCash = Label(challenge.m_GameObjectReward, "Label_Cash", "");
			challenge.m_LabelTrophy = Label(challenge.m_GameObjectReward, "Label_Trophy", "");
			challenge.m_GameObjectEmpty = Child(go, "Empty");
			challenge.m_RewardButton = Button(go, "Button_Reward", go, "RequestReward");
			challenge.m_NoticeIcon = Child(challenge.m_RewardButton, "NoticeIcon");
			if (!past)
			{
				// The week's challenge started: the rank stage's info, then the ready panel (whose start plays it).
				GameObject root = go.transform.parent.gameObject;
				GameObject start = Button(go, "Button_GameStart", root, "SetRankStageInfo");
				UIButtonMessage ready = start.AddComponent<UIButtonMessage>();
				ready.target = root;
				ready.functionName = "EnablePanel_Ready";
				challenge.m_GameStartLock = Child(start, "GameStartLock");
			}
			return challenge;
		}

		static GameObject RankSlotPrefab(string name)
		{
			return Prefab(name, slot => RankSlotParts(slot));
		}

		static WorldChallenge_RankSlot RankSlot(GameObject parent, string name)
		{
			GameObject slot = Child(parent, name);
			return RankSlotParts(slot);
		}

		// A ranker's slot: rank, name, score, medal, flag (or a friend's picture); a tap asks for the ranker's detail.
		static WorldChallenge_RankSlot RankSlotParts(GameObject slot)
		{
			slot.AddComponent<UIPanel>();
			WorldChallenge_RankSlot helper = slot.AddComponent<WorldChallenge_RankSlot>();
			slot.AddComponent<BoxCollider>();
			UIButtonMessage select = slot.AddComponent<UIButtonMessage>();
			select.target = slot;
			select.functionName = "OnSelectRankInfo";
			helper.m_LabelRank = Label(slot, "Label_Rank", "");
			helper.m_LabelName = Label(slot, "Label_Name", "");
			helper.m_LabelScore = Label(slot, "Label_Score", "");
			helper.m_SpriteMedal = Add<UISprite>(slot, "Sprite_Medal");
			helper.m_SpriteMedal.gameObject.SetActive(false);
			helper.m_SpriteSlot = Add<UISprite>(slot, "Sprite_Slot");
			helper.m_SpriteFlag = Add<UISprite>(slot, "Sprite_Flag");
			helper.m_SpriteFlag.gameObject.SetActive(false);
			helper.m_Texture = Add<SNSTexture>(slot, "Texture_Friend");
			helper.m_Texture.gameObject.SetActive(false);
			helper.m_Button = Add<UISprite>(slot, "Sprite_Button");
			// Over the flag, on only on the user's own slot.
			helper.m_Collider = Child(slot, "Cover").AddComponent<BoxCollider>();
			helper.m_Collider.enabled = false;
			return helper;
		}

		// ----- j: options -----

		static void BuildOption(GameObject root, UILobbyManager manager)
		{
			GameObject go = Panel(root, "Panel_Option", PanelType.Lobby_Option);
			PanelOption option = go.AddComponent<PanelOption>();
			manager.m_PanelOption = option;
			option.m_BgmState = OnOff(Button(go, "Button_ToggleBGM", go, "ToggleBGM"), "Music");
			option.m_SoundState = OnOff(Button(go, "Button_ToggleSound", go, "ToggleSound"), "Sound");
			option.m_Heart = Button(go, "Button_ToggleHeart", go, "ToggleHeart");
			option.m_HeartState = OnOff(option.m_Heart, "Push");
			option.m_GoogleLogin = Button(go, "Button_GoogleLogin", go, "OnGameCenterSignInClick");
			option.m_GoogleLogout = Button(go, "Button_GoogleLogout", go, "OnGameCenterSignInClick");
			option.m_AppleLogin = Button(go, "Button_AppleLogin", go, "OnGameCenterSignInClick");
			option.m_AppleLogout = Button(go, "Button_AppleLogout", go, "OnGameCenterSignInClick");
			option.m_FacebookLogin = Button(go, "Button_FacebookLogin", null, null);
			option.m_FacebookLogin.AddComponent<DerivedPanelMessage>().m_PanelType = PanelType.Lobby_Facebook;
			option.m_FacebookLogout = Button(go, "Button_FacebookLogout", go, "FacebookLogout");
			option.m_CurrentVersion = Label(go, "Label_CurrentVersion", "");
			option.m_LatestVersion = Label(go, "Label_LatestVersion", "");
			option.m_UserID = Label(go, "Label_UserID", "");
			foreach (string handler in new[] { "OnButtonCSClick", "OnButtonPolicyClick", "OnButtonTermsClick", "OnButtonNoticeClick", "OnButtonCommunity", "OnButtonCafe", "ShowIntro", "ShowNick", "OnButtonCopy", "OnButtonGuide", "OnButtonWithdrawal" })
				Button(go, "Button_" + handler, go, handler);
			Button(go, "Button_Language", null, null).AddComponent<DerivedPanelMessage>().m_PanelType = PanelType.Lobby_Language;
			ClosePanelButton(go, PanelType.Lobby_Option);

			// The languages the game's texts come in (LocalizeManager's list), a button each.
			GameObject language = Panel(root, "Panel_Language", PanelType.Lobby_Language);
			language.AddComponent<PanelLanguage>();
			Transform select = Child(language, "Select").transform;
			foreach (CLanguage text in LocalizeManager.Instance.LanguageList)
			{
				LanguageButton button = Button(language, "Button_" + text.m_Language, language, "SelectLanguage").AddComponent<LanguageButton>();
				button.Language = text.m_Language;
				button.m_Select = select;
			}
			ClosePanelButton(language, PanelType.Lobby_Language);

			// The Facebook sign-in (the plug-in is not on this machine: nothing signs in).
			GameObject facebook = Panel(root, "Panel_Facebook", PanelType.Lobby_Facebook);
			facebook.AddComponent<PanelFacebook>();
			Button(facebook, "Button_FaceBookLogin", facebook, "FaceBookLogin");
			Button(facebook, "Button_FacebookInvite", facebook, "FacebookInvite");
			ClosePanelButton(facebook, PanelType.Lobby_Facebook);
		}

		// A toggle's two states: [0] shown while off, [1] while on.
		static GameObject[] OnOff(GameObject button, string name)
		{
			return new[] { Label(button, "Off", name + " off").gameObject, Label(button, "On", name + " on").gameObject };
		}

		// A button closing its panel (DerivedPanelMessage).
		static void ClosePanelButton(GameObject panel, PanelType type)
		{
			DerivedPanelMessage close = Button(panel, "Button_Close", null, null).AddComponent<DerivedPanelMessage>();
			close.m_PanelType = type;
			close.m_MessageType = DerivedPanelMessage.MessageType.Close;
		}

		// ----- the notice window (new characters, jetpacks, bots, enchant and world challenge openings, seasons, tiers) -----

		static void BuildNoticeWindow(GameObject root, UILobbyManager manager)
		{
			GameObject go = Panel(root, "Panel_NoticeWindow", PanelType.Lobby_NoticeWindow);
			go.AddComponent<BoxCollider>();
			NoticeWindow_Helper notice = go.AddComponent<NoticeWindow_Helper>();
			manager.m_NoticeWindowHelper = notice;
			NoticeWindow.Type[] types = (NoticeWindow.Type[])Enum.GetValues(typeof(NoticeWindow.Type));
			notice.m_typeOrder = types;
			notice.m_GameObjectTitle = new GameObject[types.Length];
			notice.m_GameObjectContent = new GameObject[types.Length];
			notice.m_SpriteIcon = new UISprite[types.Length];
			for (int i = 0; i < types.Length; ++i)
			{
				notice.m_GameObjectTitle[i] = Child(go, "Title_" + types[i]);
				notice.m_GameObjectContent[i] = Child(go, "Content_" + types[i]);
				notice.m_SpriteIcon[i] = Add<UISprite>(notice.m_GameObjectContent[i], "Sprite_Icon");
				notice.m_GameObjectTitle[i].SetActive(false);
				notice.m_GameObjectContent[i].SetActive(false);
			}
			notice.m_LabelDesc = Label(go, "Label_Desc", "");
			notice.m_Coin = Child(go, "Coin");
			notice.m_LabelCash = Label(notice.m_Coin, "Label_Cash", "");
			notice.m_LabelGold = Label(notice.m_Coin, "Label_Gold", "");
			notice.m_Coin.SetActive(false);
			notice.m_Button = Child(go, "Button");
		}

		// ----- k: the lobby tutorials (skill enchant, jetpack, bots, world challenge) -----

		static void BuildTutorial(GameObject root, UILobbyManager manager)
		{
			// The tutorials' layer over the lobby (shown while one runs): the talk at the bottom, the next button, the
			// pointer, and the object the pointed-at parts are moved under while they are shown.
			GameObject go = Child(root, "Tutorial");
			go.AddComponent<UIPanel>();
			UINewLobby_Tutorial tutorial = manager.m_uiLobbyTutorial;
			tutorial.m_Tutorial = go;
			UINewLobby_Tutorial_Helper helper = Add<UINewLobby_Tutorial_Helper>(go, "Helper");
			tutorial.m_helper = helper;
			GameObject talk = helper.gameObject;
			helper.m_tutorialBackground = Child(talk, "Background");
			helper.m_spriteTalkNpc = Add<UISprite>(talk, "Sprite_TalkNpc");
			helper.m_talkBottom = Child(talk, "TalkBottom");
			helper.m_labelTalkBottom = Label(helper.m_talkBottom, "Label_Talk", "");
			helper.m_labelNextBottom = Child(helper.m_talkBottom, "Next");
			helper.m_talkBottom.SetActive(false);
			helper.m_buttonNext = Touch(talk, "Button_Next");
			helper.m_buttonNext.SetActive(false);
			helper.m_MoveObject = Child(talk, "MoveObject").transform;
			helper.m_pointIcon = Child(talk, "PointIcon");
			helper.m_pointIcon.SetActive(false);
			helper.m_pointEffect = Child(talk, "PointEffect");
			helper.m_pointEffect.SetActive(false);

			// The tutorials, each with the lobby's parts it points at. Their keys (LobbyTutorialOrderBuffer): the jetpack 1,
			// the bot 2, the bot's level up 3, the second bot slot 4.
			UINewLobby_Selector_Helper selector = manager.m_SelectorHelper;
			GameObject selectorClose = selector.transform.Find("Button_Close").gameObject;
			GameObject tabJetpack = selector.m_onTabJetpack.transform.parent.gameObject;
			GameObject tabBot = selector.m_onTabeBot.transform.parent.gameObject;
			UINewLobby_LevelUpHelper levelUp = manager.m_uiLevelUpHelper;
			// The main character's picture at the bottom left opens the selector at its character tab.
			GameObject player = manager.m_uiMainButtonBL.m_imgSelectPlayer.gameObject;
			player.AddComponent<BoxCollider>();
			player.AddComponent<SelectorTabMessage>().m_type = Asset_Common.SelectItem.eCharacter;

			UINewLobby_Tutorial_Jetpack jetpack = Add<UINewLobby_Tutorial_Jetpack>(go, "Jetpack");
			tutorial.m_jetPackTutorial = jetpack;
			jetpack.m_TutorialKey = 1;
			jetpack.m_ObjBtnPlayer = player;
			jetpack.m_ObjTabJetpack = tabJetpack;
			jetpack.m_imgTabJetpack = tabJetpack.GetComponentInChildren<UISprite>();
			jetpack.m_TextTabJetpack = tabJetpack.GetComponentInChildren<UILabel>();
			jetpack.m_ObjSelectJetpackIcon = selector.m_JetSelectInfoObj;
			jetpack.m_ObjSelectJetpackName = selector.m_JetNameObj;
			jetpack.m_ObjSelectJetpackLevel = selector.m_JetLevelUpHelper.gameObject;
			jetpack.m_bttonSelectorClose = selectorClose;
			jetpack.m_buttonLevelUp = selector.m_buttonDetailJet;
			jetpack.m_buttonLevelupClose = levelUp.m_ObjClose;
			jetpack.m_buttonLevelUp2 = levelUp.m_GearHelper.m_ButtonLevelUp;
			jetpack.m_NextBuff = levelUp.m_ObjLevel_Next;
			jetpack.m_Icon = levelUp.m_GearHelper.m_imgGear.gameObject;
			jetpack.m_UpAni = levelUp.m_GearHelper.m_LevelUpAniHelper.gameObject;
			jetpack.m_drgPanelJetpack = manager.m_uiNewSelectorJetpack.m_jetGrid.transform.parent.GetComponent<UIDraggablePanel>();
			jetpack.m_drgPanelJetpackLock = Child(jetpack.gameObject, "DragPanelLock");
			jetpack.m_drgPanelJetpackLock.SetActive(false);

			UIDraggablePanel bots = manager.m_uiNewSelectorBot.m_botGrid.transform.parent.GetComponent<UIDraggablePanel>();
			UINewLobby_Tutorial_Bot bot = Add<UINewLobby_Tutorial_Bot>(go, "Bot");
			tutorial.m_botTutorial = bot;
			bot.m_TutorialKey = 2;
			bot.m_buttonClose = selectorClose;
			bot.m_drgPanelBot = bots;
			bot.m_drgPanelBotLock = Child(bot.gameObject, "DragPanelLock");
			bot.m_drgPanelBotLock.SetActive(false);
			bot.m_ObjBtnPlayer = player;
			bot.m_ObjTabBot = tabBot;
			bot.m_imgTabBot = tabBot.GetComponentInChildren<UISprite>();
			bot.m_TextTabBot = tabBot.GetComponentInChildren<UILabel>();

			UINewLobby_Tutorial_Bot_Upgrade botUpgrade = Add<UINewLobby_Tutorial_Bot_Upgrade>(go, "BotUpgrade");
			tutorial.m_botUpgradeTutorial = botUpgrade;
			botUpgrade.m_TutorialKey = 3;
			botUpgrade.m_buttonClose = levelUp.m_ObjClose;
			botUpgrade.m_drgPanelBot = bots;
			botUpgrade.m_drgPanelBotLock = bot.m_drgPanelBotLock;
			botUpgrade.m_NextBuff = levelUp.m_ObjLevel_Next;
			botUpgrade.m_Icon = levelUp.m_BotHelper.m_imgBot.gameObject;
			botUpgrade.m_UpAni = levelUp.m_BotHelper.m_LevelUpAniHelper.gameObject;
			botUpgrade.m_ButtonLevelUp = levelUp.m_BotHelper.m_ButtonLevelUp;

			UINewLobby_Tutorial_SndBot sndBot = Add<UINewLobby_Tutorial_SndBot>(go, "SndBot");
			tutorial.m_sndBotTutorial = sndBot;
			sndBot.m_TutorialKey = 4;
			sndBot.m_goButton_SndSlot = manager.m_uiNewSelectorBot.m_botHelper.m_buttonSnd;
			sndBot.m_boxColl_SndSlot = sndBot.m_goButton_SndSlot.GetComponent<BoxCollider>();

			UINewLobby_Tutorial_Skill_Enchant enchant = Add<UINewLobby_Tutorial_Skill_Enchant>(go, "SkillEnchant");
			tutorial.m_skillEnchantTutorial = enchant;
			enchant.m_camera = manager.m_Camera.transform;
			enchant.m_dragPanelTeamSkill = manager.m_SkillSlotContorl.m_Grid.transform.parent.GetComponent<UIDraggablePanel>();
			enchant.m_dragPanelSelect = manager.m_dragPanelSelectMode;
			enchant.m_goButton_Enchant = manager.m_noticeIcon[(int)eModeType.UIEnchant].transform.parent.gameObject;
			enchant.m_goButton_Enchant.AddComponent<UIDragPanelContents>();

			UINewLobby_Tutorial_WorldChallenge challenge = Add<UINewLobby_Tutorial_WorldChallenge>(go, "WorldChallenge");
			tutorial.m_worldChallengeTutorial = challenge;
			challenge.m_camera = manager.m_Camera.transform;
			challenge.m_dragPanelSelect = manager.m_dragPanelSelectMode;
			challenge.m_uiPanel_RankList = manager.m_WorldChallenge.m_RankSet[0].SlotControl.m_dragPanel.panel;
			challenge.m_goRankList = challenge.m_uiPanel_RankList.gameObject;
			challenge.m_goButton_WorldChallenge = manager.m_noticeIcon[(int)eModeType.GameWeekRanking].transform.parent.gameObject;
			challenge.m_goButton_WorldChallenge.AddComponent<UIDragPanelContents>();
			challenge.m_goButton_Reward = manager.m_WorldChallenge.m_RewardButton;
			challenge.m_goUI_Reward = manager.m_worldChallenge_Achievement.gameObject;
			challenge.m_goTab_Reward_Rank = manager.m_worldChallenge_Achievement.m_AchievementSet[0].Button.transform.parent.gameObject;
			challenge.m_goTab_Reward_Challenge = manager.m_worldChallenge_Achievement.m_AchievementSet[1].Button.transform.parent.gameObject;
			challenge.m_goTab_Reward_Special = manager.m_worldChallenge_Achievement.m_AchievementSet[2].Button.transform.parent.gameObject;
			go.SetActive(false);
		}

		// ----- the team name, nation and account panels (a user without a team name or a nation) -----

		static void BuildAccount(GameObject root, UILobbyManager manager)
		{
			GameObject name = Panel(root, "Panel_TeamName", PanelType.Lobby_TeamName);
			UIStart_TeamName_Helper teamName = name.AddComponent<UIStart_TeamName_Helper>();
			manager.m_uiTeamNameHelper = teamName;
			teamName.m_min = 2;
			teamName.m_max = 10;
			teamName.m_input = Input(name, "Input_TeamName", "", name, "InputName");
			teamName.m_buttonOverlap = Button(name, "Button_Overlap", name, "ButtonOverlap");
			teamName.m_buttonCreate = Button(name, "Button_Create", name, "ButtonCreate");
			teamName.m_labelTip = Label(name, "Label_Tip", "");

			GameObject nation = Panel(root, "Panel_NationSelect", PanelType.Lobby_NationSelect);
			UIStart_NationSelect_Helper nationHelper = nation.AddComponent<UIStart_NationSelect_Helper>();
			manager.m_uiNationSelectHelper = nationHelper;
			GameObject continent = Child(nation, "Slot_Continent");
			continent.AddComponent<BoxCollider>();
			UICheckbox continentCheck = continent.AddComponent<UICheckbox>();
			continentCheck.startsChecked = false;
			continentCheck.functionName = "OnCheck";
			UIStart_ContinentSlot_Helper continentSlot = continent.AddComponent<UIStart_ContinentSlot_Helper>();
			continentSlot.m_checkBox = continentCheck;
			continentSlot.m_labelNameOn = Label(continent, "Label_NameOn", "");
			continentSlot.m_labelNameOff = Label(continent, "Label_NameOff", "");
			nationHelper.m_transContinent = continent.transform;
			GameObject continents = Grid(nation, "Continent", out nationHelper.m_dragPanelContinent);
			nationHelper.m_gridContinent = continents.GetComponent<UIGrid>();
			nationHelper.m_dragCountContinent = 5;
			GameObject nationSlot = Child(nation, "Slot_Nation");
			nationSlot.AddComponent<BoxCollider>();
			UICheckbox nationCheck = nationSlot.AddComponent<UICheckbox>();
			nationCheck.startsChecked = false;
			nationCheck.functionName = "OnCheck";
			UIStart_NationSlot_Helper nationSlotHelper = nationSlot.AddComponent<UIStart_NationSlot_Helper>();
			nationSlotHelper.m_checkBox = nationCheck;
			nationSlotHelper.m_labelName = Label(nationSlot, "Label_Name", "");
			nationSlotHelper.m_spriteIcon = Add<UISprite>(nationSlot, "Sprite_Icon");
			nationHelper.m_transNation = nationSlot.transform;
			GameObject nations = Grid(nation, "Nation", out nationHelper.m_dragPanelNation);
			nationHelper.m_gridNation = nations.GetComponent<UIGrid>();
			nationHelper.m_dragCountNation = 5;
			nationHelper.m_buttonApply = Button(nation, "Button_Apply", nation, "ButtonApply");

			GameObject account = Panel(root, "Panel_AccountSelect", PanelType.Lobby_AccountSelect);
			UIStart_AccountSelect_Helper accountHelper = account.AddComponent<UIStart_AccountSelect_Helper>();
			manager.m_uiAccountSelectHelper = accountHelper;
			accountHelper.m_labelTip = Label(account, "Label_Tip", "");
			Button(account, "Button_Different", account, "ButtonDifferent");
		}
	}
}
