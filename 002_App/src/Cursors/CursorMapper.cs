/*
 * Turns a skeleton's hand joint position into a cursor on a 1280 by 720 screen. UpdateCursor
 * anchors a box to the spine joint, scales the hand's offset within that box to pixels, gets a
 * fade weight from Scale, then clamps the target and smooths the stored cursor toward it.
 */
using System;
using Microsoft.Kinect;
using Microsoft.Xna.Framework;

namespace App.Cursors;

internal class CursorMapper : Exercises.GameComponent
{
	private Vector2 m_origin;

	private int m_maxPlayers;

	public CursorMapper(int maxPlayers)
	{
		m_origin = new Vector2(640f, 360f);
		m_maxPlayers = maxPlayers;
	}

	/// <summary>
	/// Returns 1 for a value in 0..size and falls linearly to 0 at 1.5*size past either edge; for
	/// example Scale(-640, 1280) gives 1280/1920, about 0.67.
	/// </summary>
	public float Scale(float value, float size)
	{
		float weight = 1f;
		if (value < 0f)
		{
			float distance = size * 1.5f + value;
			if (distance < 0f)
			{
				weight = 0f;
			}
			else
			{
				weight = distance / (size * 1.5f);
			}
		}
		if (value > size)
		{
			float distance2 = size * 2.5f - value;
			if (distance2 < 0f)
			{
				weight = 0f;
			}
			else
			{
				weight = distance2 / (1.5f * size);
			}
		}
		return weight;
	}

	public void UpdateCursor(Skeleton skeleton, JointType handType, ref Vector2 position, ref float segmentation)
	{
		float x = position.X;
		float y = position.Y;
		switch (handType)
		{
		case JointType.HandLeft:
		{
			m_origin.X = skeleton.Joints[JointType.Spine].Position.X - 0.2f + -0.35f;
			m_origin.Y = skeleton.Joints[JointType.Spine].Position.Y + 0.115f + 0.2f;
			x = (skeleton.Joints[handType].Position.X - m_origin.X) / 0.4f * 1280f;
			y = (m_origin.Y - skeleton.Joints[handType].Position.Y) / 0.23f * 720f;
			break;
		}
		default:
		{
			m_origin.X = skeleton.Joints[JointType.Spine].Position.X - 0.2f + 0.35f;
			m_origin.Y = skeleton.Joints[JointType.Spine].Position.Y + 0.115f + 0.2f;
			x = (skeleton.Joints[handType].Position.X - m_origin.X) / 0.4f * 1280f;
			y = (m_origin.Y - skeleton.Joints[handType].Position.Y) / 0.23f * 720f;
			break;
		}
		}
		segmentation = Math.Min(Scale(x, 1280f), Scale(y, 720f));
		x = MathHelper.Clamp(x, 0f, 1280f);
		y = MathHelper.Clamp(y, 0f, 720f);
		// Moves a fifth of the way toward the clamped target on each call, so the cursor lags
		// behind the hand and jitter is smoothed out.
		position.X += 0.2f * (x - position.X);
		position.Y += 0.2f * (y - position.Y);
	}
}
