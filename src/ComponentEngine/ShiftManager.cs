/*
 * Callback type that takes one DomeUnitCore and returns nothing.
 */
using UnityEngine;


namespace ComponentEngine
{
	public delegate void ShiftEndDelegate(DomeUnitCore unit);
}
