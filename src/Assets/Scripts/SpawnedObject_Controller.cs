using UnityEngine;

//------------------------------------
// old!!!
public class SpawnedObject_Controller : MonoBehaviour
{
}
