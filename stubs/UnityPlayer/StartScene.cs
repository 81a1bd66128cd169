// Stand-in for the Unity player: the Start scene, built as its scene file would hold it. UIStartManager with its
// login panel (UIStart_Login; the ip / port / account input fields whose labels the scene gives m_uiIP / m_uiPort /
// m_uiAccount; the login button sending NetLoginButtonMessage), the patch progress, the "touch to start" panel
// (OnTouchStarterClick), the team-name panel (UIStart_TeamName_Helper) and the nation panel
// (UIStart_NationSelect_Helper with its continent and nation slots), the developers' cheat panel (UIStart_Cheat, opened
// by the start screen's OpenCheatUI button), the message window (UIModalControl), the busy mark (UIBusyMark) and, when
// the start command runs, the driver that plays the user (LoginDriver).
// The player runs the game as the Unity build (GameConfig.m_isUnityBuild): the login panel takes the account name.
// The gate server's address is the login config file that GameConfig reads (LoginConfig.txt: ip, port, account),
// written here from the player's settings GateIP / GatePort. The scene's GameConfig names the CDN's config proxy file
// (m_configFile, shipped in Data/Conf/aos), which names the config GameConfig reads at the start and each minute.
using System;
using System.IO;
using UnityEngine;
using static UnityPlayer.SceneParts;

namespace UnityPlayer
{
	public static class StartScene
	{
		// What the scene sets on the team-name panel: the shortest and longest team name.
		const int TeamNameMin = 2;
		const int TeamNameMax = 10;

		/// <summary>The Start scene and the user the start command plays (LoginDriver).</summary>
		public static void Build()
		{
			BuildScene();
			new GameObject("LoginDriver").AddComponent<LoginDriver>();
		}

		/// <summary>The Start scene's objects, as its scene file holds them.</summary>
		public static UIStartManager BuildScene()
		{
			WriteLoginConfig();
			GameConfig.Instance.m_isUnityBuild = true;
			GameConfig.Instance.m_configFile = "QuickBoy.txt";

			GameObject root = new GameObject("UIStartManager");
			UIStartManager manager = root.AddComponent<UIStartManager>();
			manager.m_AssetTable = AssetTable.Instance;

			// Login panel: shown by UIStartManager for the Unity build.
			GameObject login = Child(root, "Panel_Login");
			manager.m_uiLoginPanel = login.AddComponent<UIPanel>();
			UIStart_Login loginHelper = login.AddComponent<UIStart_Login>();
			loginHelper.m_panelLogin = login;
			loginHelper.m_labelLoginProcessNotify = Label(login, "Label_LoginProcessNotify", "");
			manager.m_uiLoginHelper = loginHelper;
			manager.m_Login = login;
			manager.m_uiIP = Input(login, "Input_IP", Settings.Get("GateIP", "127.0.0.1"), null, null).label;
			manager.m_uiPort = Input(login, "Input_Port", Settings.Get("GatePort", "12020"), null, null).label;
			manager.m_uiAccount = Input(login, "Input_Account", "Your Name", null, null).label;
			Button(login, "Button_Login", root, "NetLoginButtonMessage");
			login.SetActive(false);
			manager.m_clientVersion = Label(root, "Label_ClientVersion", "");
			manager.m_LabelZone = Label(root, "Label_Zone", "");

			// Patch progress
			GameObject progress = Child(root, "Progress");
			progress.AddComponent<UIPanel>();
			manager.m_ProgressSlider = Child(progress, "Slider_Progress").AddComponent<UISlider>();
			manager.m_LabelProgressText = Label(progress, "Label_ProgressText", "");
			manager.m_LabelProgressPercent = Label(progress, "Label_ProgressPercent", "");

			// "Touch to start" and the loading shown on the way to the lobby
			GameObject starter = Child(root, "Panel_Starter");
			manager.m_panelStarter = starter.AddComponent<UIPanel>();
			manager.m_panelStarter.alpha = 0.0f;
			starter.AddComponent<BoxCollider>();
			starter.AddComponent<UIButtonMessage>().target = root;
			starter.GetComponent<UIButtonMessage>().functionName = "OnTouchStarterClick";
			manager.m_LabelStarter = Label(starter, "Label_Starter", "");
			Button(starter, "Button_Cheat", root, "OpenCheatUI");
			GameObject nextLoading = Child(root, "Panel_NextLoading");
			manager.m_panelNextLoading = nextLoading.AddComponent<UIPanel>();
			manager.m_panelNextLoading.alpha = 0.0f;

			BuildCheat(root);
			BuildTeamName(root);
			BuildNationSelect(root);
			BuildModal();
			BuildBusyMark();

			SceneFiller.Fill(root);
			return manager;
		}

		// GameConfig reads the gate server's ip and port (and the last account) from this file when it loads: on the
		// phone from the game's persistent data.
		static void WriteLoginConfig()
		{
			string path = Application.platform == RuntimePlatform.Android ? Path.Combine(Application.persistentDataPath, "LoginConfig.txt") : Path.Combine(Application.dataPath, "..", "Cache", "LoginConfig.txt");
			string account = "Your Name";
			if (File.Exists(path))
			{
				string[] old = File.ReadAllLines(path);
				if (old.Length > 2 && old[2].Length > 0)
					account = old[2];
			}
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllLines(path, new[] { Settings.Get("GateIP", "127.0.0.1"), Settings.Get("GatePort", "12020"), account });
		}

		// The developers' cheat panel (PanelManager's Start_Edit), opened from the start screen's cheat button outside the
		// real zone: the text typed into its field goes to the server (UIStart_Cheat.ButtonCheat).
		static void BuildCheat(GameObject root)
		{
			GameObject panel = Child(root, "Panel_Cheat");
			panel.AddComponent<DerivedPanel>().type = PanelManager.PanelType.Start_Edit;
			UIStart_Cheat cheat = panel.AddComponent<UIStart_Cheat>();
			cheat.m_input = Input(panel, "Input_Cheat", "", null, null);
			Button(panel, "Button_Send", panel, "ButtonCheat");
			DerivedPanelMessage close = Button(panel, "Button_Close", null, null).AddComponent<DerivedPanelMessage>();
			close.m_PanelType = PanelManager.PanelType.Start_Edit;
			close.m_MessageType = DerivedPanelMessage.MessageType.Close;
		}

		// The team-name panel (PanelManager's Lobby_TeamName).
		static void BuildTeamName(GameObject root)
		{
			GameObject panel = Child(root, "Panel_TeamName");
			panel.AddComponent<DerivedPanel>().type = PanelManager.PanelType.Lobby_TeamName;
			UIStart_TeamName_Helper helper = panel.AddComponent<UIStart_TeamName_Helper>();
			helper.m_min = TeamNameMin;
			helper.m_max = TeamNameMax;
			helper.m_input = Input(panel, "Input_TeamName", "", panel, "InputName");
			helper.m_buttonOverlap = Button(panel, "Button_Overlap", panel, "ButtonOverlap");
			helper.m_buttonCreate = Button(panel, "Button_Create", panel, "ButtonCreate");
			helper.m_labelTip = Label(panel, "Label_Tip", "");
		}

		// The nation panel (PanelManager's Lobby_NationSelect): the continents and the nations of the checked one,
		// made from the slot templates into their grids.
		static void BuildNationSelect(GameObject root)
		{
			GameObject panel = Child(root, "Panel_NationSelect");
			panel.AddComponent<DerivedPanel>().type = PanelManager.PanelType.Lobby_NationSelect;
			UIStart_NationSelect_Helper helper = panel.AddComponent<UIStart_NationSelect_Helper>();

			GameObject continent = Slot(panel, "Slot_Continent");
			UIStart_ContinentSlot_Helper continentSlot = continent.AddComponent<UIStart_ContinentSlot_Helper>();
			continentSlot.m_checkBox = continent.GetComponent<UICheckbox>();
			continentSlot.m_labelNameOn = Label(continent, "Label_NameOn", "");
			continentSlot.m_labelNameOff = Label(continent, "Label_NameOff", "");
			helper.m_transContinent = continent.transform;
			helper.m_dragPanelContinent = Child(panel, "DragPanel_Continent").AddComponent<UIDraggablePanel>();
			helper.m_gridContinent = Child(helper.m_dragPanelContinent.gameObject, "Grid_Continent").AddComponent<UIGrid>();
			helper.m_dragCountContinent = 5;

			GameObject nation = Slot(panel, "Slot_Nation");
			UIStart_NationSlot_Helper nationSlot = nation.AddComponent<UIStart_NationSlot_Helper>();
			nationSlot.m_checkBox = nation.GetComponent<UICheckbox>();
			nationSlot.m_labelName = Label(nation, "Label_Name", "");
			nationSlot.m_spriteIcon = Child(nation, "Sprite_Icon").AddComponent<UISprite>();
			helper.m_transNation = nation.transform;
			helper.m_dragPanelNation = Child(panel, "DragPanel_Nation").AddComponent<UIDraggablePanel>();
			helper.m_gridNation = Child(helper.m_dragPanelNation.gameObject, "Grid_Nation").AddComponent<UIGrid>();
			helper.m_dragCountNation = 5;

			helper.m_buttonApply = Button(panel, "Button_Apply", panel, "ButtonApply");
		}

		// A slot template: a radio checkbox reporting OnCheck to its slot helper.
		static GameObject Slot(GameObject parent, string name)
		{
			GameObject slot = Child(parent, name);
			slot.AddComponent<BoxCollider>();
			UICheckbox check = slot.AddComponent<UICheckbox>();
			check.startsChecked = false;
			check.functionName = "OnCheck";
			check.checkSprite = Child(slot, "Sprite_Check").AddComponent<UISprite>();
			return slot;
		}

		// The message window with its OK / Yes / No buttons.
		static void BuildModal()
		{
			GameObject root = new GameObject("UIModalControl");
			UIModalControl modal = root.AddComponent<UIModalControl>();
			modal.m_goModal = Child(root, "Modal");
			modal.m_goBackground = Child(root, "Background");
			modal.m_labelTitle = Label(modal.m_goModal, "Label_Title", "");
			modal.m_labelText = Label(modal.m_goModal, "Label_Text", "");
			modal.m_labelLongText = Label(modal.m_goModal, "Label_LongText", "");
			modal.m_goButtonOK = Button(modal.m_goModal, "Button_OK", null, null);
			modal.m_goButtonYes = Button(modal.m_goModal, "Button_Yes", null, null);
			modal.m_goButtonNo = Button(modal.m_goModal, "Button_No", null, null);
		}

		// The "please wait" mark shown while the game waits for the server.
		public static void BuildBusyMark()
		{
			UIBusyMark busyMark = new GameObject("UIBusyMark").AddComponent<UIBusyMark>();
			busyMark.m_busyMark = Child(busyMark.gameObject, "BusyMark").AddComponent<TweenAlpha>();
			busyMark.m_busyMarkLabel = Label(busyMark.m_busyMark.gameObject, "Label", "");
		}
	}
}
