/*
 * Empty MonoBehaviour; the shown code gives it no fields or behavior.
 */
using UnityEngine;

public class MonoStoreKitEventListener : MonoBehaviour
{

}
