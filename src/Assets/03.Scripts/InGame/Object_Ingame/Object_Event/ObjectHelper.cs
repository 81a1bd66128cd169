using UnityEngine;

/// <summary>
/// 필드 오브젝트(상자 등) : 풀에서 다시 쓸 때 원래 상태로 되돌린다
/// </summary>
public class ObjectHelper : MonoBehaviour {

    public TriggerReused m_triggerReused = null;

    public void Reused()
    {
        if (m_triggerReused == null)
            return;

        m_triggerReused.Reused();
    }

    // 부딪힘 : 다시 쓸 때 켜지는 충돌체를 끈다 (두 번 부딪히지 않도록)
    public void CollisionHit()
    {
        if (m_triggerReused == null)
            return;

        for (int i = 0, max = m_triggerReused.m_enableColliderList.Length; i < max; ++i)
        {
            m_triggerReused.m_enableColliderList[i].collider.enabled = false;
        }
    }
}
