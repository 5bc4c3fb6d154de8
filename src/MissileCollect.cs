/*
 * Empty component class; it declares no members.
 */
using UnityEngine;

public class MissileCollect : MonoBehaviour
{    
}
