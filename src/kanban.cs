using UnityEngine;

public class kanban : MonoBehaviour {

	/// <summary>
	/// Ten candidate materials, one per possible random value.
	/// </summary>
	public Material kan1mate;
	public Material kan2mate;
	public Material kan3mate;
	public Material kan4mate;
	public Material kan5mate;
	public Material kan6mate;
	public Material kan7mate;
	public Material kan8mate;
	public Material kan9mate;
	public Material kan10mate;

	void Start () {
		// The int overload excludes the maximum, so values are 0..9 with equal odds and each maps
		// to exactly one material.
		int rndMate = Random.Range(0,10);

		if (rndMate == 0) {
			renderer.material = kan1mate;
		}
		if (rndMate == 1) {
			renderer.material = kan2mate;
		}
		if (rndMate == 2) {
			renderer.material = kan3mate;
		}
		if (rndMate == 3) {
			renderer.material = kan4mate;
		}
		if (rndMate == 4) {
			renderer.material = kan5mate;
		}
		if (rndMate == 5) {
			renderer.material = kan6mate;
		}
		if (rndMate == 6) {
			renderer.material = kan7mate;
		}
		if (rndMate == 7) {
			renderer.material = kan8mate;
		}
		if (rndMate == 8) {
			renderer.material = kan9mate;
		}
		if (rndMate == 9) {
			renderer.material = kan10mate;
		}
	}
	
	void Update () {
	
	}
}
