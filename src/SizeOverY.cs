/*
 * Scales an object by its local Y, also in edit mode. At MinY it gets MaxScale and at MaxY
 * MinScale, so lower objects look larger. With the defaults, y=-200 gives Pos 0.5 and scale 0.7.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SizeOverY : MonoBehaviour
{
	public float MinScale = 0.4f;

	public float MaxScale = 1f;

	public float MinY = -400f;

	public float MaxY;

	[Header("Runtime")]
	public float Pos;

	private void Update()
	{
		this.Pos = 1f - Mathf.InverseLerp(this.MinY, this.MaxY, base.transform.localPosition.y);
		base.transform.localScale = Vector3.one * Mathf.Lerp(this.MinScale, this.MaxScale, this.Pos);
	}
}
