/*
 * Keeps one public counter, coupon01_GetCount, and defines no behaviour.
 */
using UnityEngine;

public class CouponManager : MonoBehaviour
{
	public int coupon01_GetCount;
}
