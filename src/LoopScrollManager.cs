/*
 * Static helpers that set up a LoopScrollRect. Start clears the existing cells, then stores the
 * item count and the spawn, despawn, fill and move callbacks. After that it starts fitting or
 * enables the rect. Clear and RefreshData only pass the call on. All three return quietly when the
 * component is null.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class LoopScrollManager
{

	public delegate GameObject SpawnCallBack();

	public delegate void DespawnCallBack(Transform item, int index);

	public delegate void LoopScrollCallBack(GameObject item, int index);

	public delegate void MoveDirCallback(MoveDirection dir);

	static public void Start(LoopScrollRect component, int totalCount, LoopScrollManager.LoopScrollCallBack callBack, LoopScrollManager.DespawnCallBack despawnCall, LoopScrollManager.SpawnCallBack spawnCall, LoopScrollManager.MoveDirCallback moveCall = null)
	{
		LoopScrollRect loopScrollRect = component as LoopScrollRect;
		if (loopScrollRect == null)
		{
			return;
		}
		loopScrollRect.ClearCells();
		loopScrollRect.totalCount = totalCount;
		loopScrollRect.m_callBack = callBack;
		loopScrollRect.m_despawnCallBack = despawnCall;
		loopScrollRect.m_spawnCallBack = spawnCall;
		loopScrollRect.m_moveCallback = moveCall;
		// When a GridSizeFitter is present, the fit is started and the component is left as it is;
		// without one, the rect is enabled directly.
		GridSizeFitter fitter = component.GetComponent<GridSizeFitter>();
		if (fitter != null)
		{
			fitter.StartFit();
		}
		else
		{
			component.enabled = true;
		}
	}
	static public void Clear(LoopScrollRect component)
	{
		LoopScrollRect loopScrollRect = component as LoopScrollRect;
		if (loopScrollRect == null)
		{
			return;
		}
		loopScrollRect.ClearCells();
	}
	static public void RefreshData(LoopScrollRect component)
	{
		LoopScrollRect loopScrollRect = component as LoopScrollRect;
		if (loopScrollRect == null)
		{
			return;
		}
		loopScrollRect.RefreshData();
	}
}
