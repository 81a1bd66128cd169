/*
 * Component holding only one public integer field and no behavior.
 */
using UnityEngine;

public class PetSkill : MonoBehaviour
{
    public int m_temp;
}
