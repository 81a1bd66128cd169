/*
 * Holds the icon sprite of one booster slot on the play screen.
 */
using UnityEngine;

public class UIPlay_BoosterSlot : MonoBehaviour
{
    public UISprite m_iconOn;
}
