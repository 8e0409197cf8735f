using UnityEngine;

/// <summary>
/// Only the type is used (AdsManager.instance). It has no members: no purchase is made here and
/// RemoveAds is never set by it.
/// </summary>
public class PurchaseHandler : MonoBehaviour
{
}
