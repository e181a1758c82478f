using UnityEngine;

/// <summary>
/// Off until LevelManager.StartGame enables it. The mouse moves the scope, the right button aims in
/// and out, and the left button fires at the scope's centre while aimed.
/// </summary>
public class FireController:MonoBehaviour
{
	public SniperView sniperView;
	private Vector3 oldMousePosition;

	void Update ()
	{
		// The scope follows the mouse only when it moves, so SniperView's sway acts while it is still.
		if(Vector3.Distance(Input.mousePosition,oldMousePosition)!=0) {
			Vector3 position=Camera.main.ScreenToWorldPoint(Input.mousePosition);
			sniperView.transform.position=new Vector3(position.x,position.y);
			oldMousePosition=Input.mousePosition;
		}
		if(Input.GetMouseButtonDown(1)) {
			if(SniperView.aimState==AimState.NotAiming) {
				sniperView.EnterAiming();
			} else if(SniperView.aimState==AimState.Aimed) {
				sniperView.QuitAiming();
			}
		}
		if(Input.GetMouseButtonDown(0) && SniperView.aimState==AimState.Aimed)
			Fire();
	}

	void Fire ()
	{
		Stats.AddShoted();
		Collider2D hit=Physics2D.OverlapPoint(sniperView.transform.position);
		if(hit!=null) {
			HumanCollider zone=hit.GetComponent<HumanCollider>();
			if(zone!=null)
				zone.Hit();
		}
	}
}
