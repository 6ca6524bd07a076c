/*
 * Cycles a car's fixed cameras one at a time, and each frame keeps the selected camera's enabled
 * state in step with showFixedCams. Start picks the first camera, disables every fixed camera and
 * any assigned mirror, and records the driver view's starting angles. An index of -1 means no
 * fixed camera is selected.
 */
using System;
using UnityEngine;

[Serializable]
public class CarCameras : MonoBehaviour
{
	public bool showFixedCams;
	public int startupFixedCam;
	public Camera[] FixedCameras;
	public Camera MirrorLeft;
	public Camera MirrorRight;
	public Camera MirrorRear;
	public Transform CameraLookAtPoint;
	public Transform DriverFront;
	public float viewDistance;
	public float viewHeight;
	public float viewDamping;
	public float viewMinDistance;
	public float viewMinHeight;

	private int m_currentFixedCam;
	private Vector3 m_DriverViewAngles;

	public CarCameras()
	{
		viewDistance = 10f;
		viewHeight = 3.5f;
		viewDamping = 3f;
		viewMinDistance = 3.8f;
	}

	public virtual Vector3 getDriverViewAngles()
	{
		return m_DriverViewAngles;
	}

	public virtual void Start()
	{
		m_currentFixedCam = startupFixedCam;
		// A startup index past the end of the array falls back to -1, meaning none is selected.
		if (m_currentFixedCam >= FixedCameras.Length)
			m_currentFixedCam = -1;

		for (int i = 0; i < FixedCameras.Length; i++)
			FixedCameras[i].enabled = false;

		if (MirrorLeft)
			MirrorLeft.enabled = false;

		if (MirrorRight)
			MirrorRight.enabled = false;

		if (MirrorRear)
			MirrorRear.enabled = false;

		if (DriverFront)
		{
			CamFreeView component = DriverFront.GetComponent(typeof(CamFreeView)) as CamFreeView;
			if (component)
				component.enabled = false;

			m_DriverViewAngles = DriverFront.localEulerAngles;
		}
	}

	public virtual void Next()
	{
		if (FixedCameras.Length == 0)
			return;

		if (m_currentFixedCam >= 0)
		{
			// Turn off the current camera and step past it. Running off the end gives -1, so the
			// next call starts again at 0.
			FixedCameras[m_currentFixedCam++].enabled = false;

			if (this.m_currentFixedCam < this.FixedCameras.Length)
				this.FixedCameras[this.m_currentFixedCam].enabled = this.showFixedCams;
			else
				this.m_currentFixedCam = -1;
		}
		else
		{
			this.m_currentFixedCam = 0;
			this.FixedCameras[this.m_currentFixedCam].enabled = this.showFixedCams;
		}
	}

	public virtual void Update()
	{
		if (m_currentFixedCam >= 0)
		{
			// Reapplies showFixedCams every frame, so changing the flag takes effect without
			// calling Next.
			if (showFixedCams && !FixedCameras[m_currentFixedCam].enabled)
				FixedCameras[m_currentFixedCam].enabled = true;

			if (!showFixedCams && FixedCameras[m_currentFixedCam].enabled)
				FixedCameras[m_currentFixedCam].enabled = false;
		}
	}

	public virtual void Main()
	{
	}
}
