using UnityEngine;

/// <summary>
/// A monster on the map: it walks round its Line until stopped. id is its place in its generator's list.
/// </summary>
public class NPCCharacter : MonoBehaviour
{
	public int id;
	public InventoryObjectInfo Info;
	public float speed = 40f;

	private Line line;
	private int nextPoint;
	private bool moving;

	public void Setup(InventoryObjectInfo info, Line pLine, int index)
	{
		Info = info;
		line = pLine;
		id = index;
		nextPoint = 0;
		moving = true;
	}

	public void StopMoving()
	{
		moving = false;
	}

	void Update()
	{
		if (!moving || !line || line.points == null || line.points.Length == 0)
			return;
		Vector3 target = line.points[nextPoint];
		Vector3 position = transform.localPosition;
		float dx = target.x - position.x;
		float dy = target.y - position.y;
		float distance = Mathf.Sqrt(dx * dx + dy * dy);
		float step = speed * Time.deltaTime;
		if (distance <= step)
		{
			transform.localPosition = new Vector3(target.x, target.y, position.z);
			nextPoint = (nextPoint + 1) % line.points.Length;
		}
		else
		{
			transform.localPosition = new Vector3(position.x + dx / distance * step, position.y + dy / distance * step, position.z);
		}
	}
}
