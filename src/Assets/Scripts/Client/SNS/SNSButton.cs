/*
 * Hides this object at wake-up unless the account is Facebook-linked.
 */
using UnityEngine;

public class SNSButton : MonoBehaviour 
{
    private void Awake()
    {
        if (AccountManager.Instance.IsFacebookId == false)
        {
            gameObject.SetActive(false);
        }
    }
}
