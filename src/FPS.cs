using UnityEngine;

/// <summary>
/// Measures frames per second over each interval; fps starts at 60 so nothing is lowered before
/// the first measurement.
/// </summary>
public class FPS : MonoBehaviour
{
	public static float fps = 60.0f;
	public float interval = 0.5f;	// 計測間隔（秒）

	private int frameCount;
	private float time;

	void Update()
	{
		frameCount++;
		time += Time.deltaTime;
		if (time >= interval)
		{
			fps = frameCount / time;
			frameCount = 0;
			time = 0;
		}
	}
}
