/*
 * Shows a window for one collection: Setup spawns the collection's prefab as a child at a set
 * local offset, fills the reward text from its effect descriptions and wires the close button to
 * dismiss and destroy the window.
 */
using UnityEngine;

public class CollectionInfoWindow : MonoBehaviour
{
	public SpriteText rewardText;
	public UIButton closeButton;
	
	public Vector3 localPositionOfCollectionView = new Vector3(0f, 0f, -0.2f);

	private GameObject view;
	private Collection mCollection;

	public void Setup(Collection collection)
	{
		mCollection = collection;
		CreateView();
		
		rewardText.Text = GetRewardText();
		
		GameObject thisGO = gameObject;
		closeButton.SetValueChangedDelegate(cb => {
			// The destroy delegate is added before the transition starts, so it is in place when
			// the dismiss transition ends.
			GetComponent<UIPanel>().AddTempTransitionDelegate((p, t) => {
				Object.Destroy(thisGO);
			});
			GetComponent<UIPanel>().StartTransition("Dismiss Forward");
		});
	}

	private void CreateView()
	{
		GameObject collPrefab = mCollection.GetPrefab();
		view = Instantiate(collPrefab) as GameObject;
		view.transform.parent = transform;
		view.transform.localPosition = localPositionOfCollectionView;
	}

	private string GetRewardText()
	{
		CollectionEffectsInfo info = CollectionEffectsInfo.GetCollectionInfo(mCollection.Id);
		return info.GetFormattedInfoString();
	}

	private void OnDrawGizmos()
	{
		Vector3 viewPos = transform.TransformPoint(localPositionOfCollectionView);
		Gizmos.color = Color.red;
		Gizmos.DrawSphere(viewPos, 3f);
	}
}
