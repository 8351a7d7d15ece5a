/*
 * Sets a sprite's sorting order from its local Y every frame, also in edit mode. Lower objects
 * draw in front.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SortingOrderOverY : MonoBehaviour
{
	public int MaxSortingOrder = 100;

	public int MinSortingOrder;

	public float MinY = -400f;

	public float MaxY;

	[Header("Runtime")]
	public float SortingOrder;

	public SpriteRenderer SpriteRenderer;

	private void OnEnable()
	{
		if (base.gameObject.GetComponent<SpriteRenderer>())
		{
			this.SpriteRenderer = base.gameObject.GetComponent<SpriteRenderer>();
		}
	}

	private void Update()
	{
		// y=MinY gives MaxSortingOrder and y=MaxY gives MinSortingOrder. With the defaults, y=-200
		// gives 100-0.5*100=50, and the cast truncates any fraction.
		this.SortingOrder = MaxSortingOrder - Mathf.InverseLerp(this.MinY, this.MaxY, base.transform.localPosition.y) * (MaxSortingOrder - MinSortingOrder);
		this.SpriteRenderer.sortingOrder = (int)this.SortingOrder;
	}
}
