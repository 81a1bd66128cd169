// Stand-in for the Unity player: the user at the Start scene, played from the player's settings Account, TeamName and
// Nation when the start command runs. It touches only the game's own objects, through NGUI's UICamera.Click (a tap)
// and the OnInput event (typing into the selected field): the account name into the login panel and the login
// button; when the game asks (a new account) the team name and "create", then the nation (the continent and the
// nation whose flag it is) and "apply"; then "touch to start". Every message window the game opens is printed and
// answered (OK, or Yes to reviving a withdrawn account), until the scene is left.
using System;
using System.Collections;
using UnityEngine;

namespace UnityPlayer
{
	public class LoginDriver : MonoBehaviour
	{
		string m_message;

		IEnumerator Start()
		{
			UIStartManager manager = UIStartManager.Instance;
			while (!manager.m_Login.activeInHierarchy || !GameConfig.Instance.IsLoaded)
				yield return null;

			string account = Settings.Get("Account");
			Console.WriteLine("[player] login as '" + account + "'");
			Type(manager.m_uiAccount.GetComponent<UIInput>(), account);
			UICamera.Click(manager.m_Login.transform.Find("Button_Login").gameObject);

			bool teamName = false;
			bool nation = false;
			bool started = false;
			while (true)
			{
				yield return null;
				if (ShowMessage())
					continue;

				PanelManager panels = PanelManager.GetInstance();
				if (!teamName && panels.CheckActive(PanelManager.PanelType.Lobby_TeamName))
				{
					yield return new WaitForSeconds(0.5f);
					teamName = true;
					UIStart_TeamName_Helper helper = FindObjectOfType<UIStart_TeamName_Helper>();
					string name = Settings.Get("TeamName");
					Console.WriteLine("[player] team name '" + name + "'");
					Type(helper.m_input, name);
					UICamera.Click(helper.m_buttonCreate);
				}
				else if (!nation && panels.CheckActive(PanelManager.PanelType.Lobby_NationSelect))
				{
					yield return new WaitForSeconds(0.5f);
					nation = true;
					yield return StartCoroutine(SelectNation(FindObjectOfType<UIStart_NationSelect_Helper>()));
				}
				else if (!started && manager.m_panelStarter.alpha >= 1.0f)
				{
					started = true;
					Console.WriteLine("[player] touch to start");
					UICamera.Click(manager.m_panelStarter.gameObject);
				}
			}
		}

		// Picks the continent and then the nation of the Nation setting (a NationTable tid) by what the slots show: the
		// continent's name and the nation's flag.
		IEnumerator SelectNation(UIStart_NationSelect_Helper helper)
		{
			int tid = int.Parse(Settings.Get("Nation", "0"));
			Asset_NationData nation = AssetTable.Instance.m_nationTable.GetNationData(tid);
			if (nation == null)
			{
				Console.WriteLine("[player] nation " + tid + " is not in the nation table");
				yield break;
			}
			Console.WriteLine("[player] nation " + tid + " (" + nation.m_iconName + ")");

			Asset_ContinentData continent = AssetTable.Instance.m_nationTable.GetContinentData(nation.m_continentTId);
			string continentName = continent != null ? LocalizeManager.Instance.GetText(continent.m_nameTid) : null;
			foreach (UIStart_ContinentSlot_Helper slot in helper.m_gridContinent.GetComponentsInChildren<UIStart_ContinentSlot_Helper>())
			{
				if (slot.m_labelNameOn.text == continentName && !slot.m_checkBox.isChecked)
					UICamera.Click(slot.gameObject);
			}
			yield return null;

			foreach (UIStart_NationSlot_Helper slot in helper.m_gridNation.GetComponentsInChildren<UIStart_NationSlot_Helper>())
			{
				if (slot.m_spriteIcon.spriteName == nation.m_iconName)
				{
					UICamera.Click(slot.gameObject);
					UICamera.Click(helper.m_buttonApply);
					yield break;
				}
			}
			Console.WriteLine("[player] no slot shows the flag " + nation.m_iconName);
		}

		// Taps the field and types the text over what it holds, then Enter.
		static void Type(UIInput input, string text)
		{
			UICamera.Click(input.gameObject);
			UICamera.Notify(input.gameObject, "OnInput", new string('\b', input.text.Length) + text + "\n");
		}

		// Prints a message window the game opened and answers it; true while one is open.
		bool ShowMessage()
		{
			UIModalControl modal = UIModalControl.Instance;
			if (!modal.IsActive)
			{
				m_message = null;
				return false;
			}
			string text = modal.m_labelText != null ? modal.m_labelText.text : "";
			if (text != m_message)
			{
				m_message = text;
				Console.WriteLine("[player] message: " + text);
				GameObject answer = modal.m_goButtonYes != null && modal.m_goButtonYes.activeInHierarchy ? modal.m_goButtonYes : modal.m_goButtonOK;
				if (answer != null)
					UICamera.Click(answer);
			}
			return true;
		}
	}
}
