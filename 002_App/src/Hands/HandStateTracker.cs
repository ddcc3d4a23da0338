/*
 * Picks which hand drives a player's cursor by comparing the depth of the two hands, and keeps
 * that choice per player in m_handStateZ. ComputeScale stores the new state, then passes the left
 * hand to UpdateCursor when it is nearer and the right hand when it is not. A null skeleton leaves
 * position, segmentation and the stored state untouched.
 */
using Core;
using App.Cursors;
using Microsoft.Kinect;
using Microsoft.Xna.Framework;

namespace App.Hands;

internal class HandStateTracker : CursorMapper, IScaler
{
	private enum DepthState
	{
		Forward,
		Undetermined,
		Behind
	}

	private DepthState[] m_handStateZ;

	public HandStateTracker(int maxPlayers)
		: base(maxPlayers)
	{
		m_handStateZ = new DepthState[maxPlayers];
		for (int i = 0; i < maxPlayers; i++)
		{
			m_handStateZ[i] = DepthState.Undetermined;
		}
	}

	public void ComputeScale(int playerId, IPositioned input, ref Vector2 position, ref float segmentation)
	{
		Skeleton skeleton = TrackedSkeleton.ToRawSkeleton(input);
		if (skeleton == null)
		{
			return;
		}
		SkeletonPoint position2 = skeleton.Joints[JointType.HandLeft].Position;
		SkeletonPoint position3 = skeleton.Joints[JointType.HandRight].Position;
		DepthState stateZ = DetermineHandState(playerId, position2, position3);
		m_handStateZ[playerId] = stateZ;
		switch (stateZ)
		{
		case DepthState.Forward:
			UpdateCursor(skeleton, JointType.HandLeft, ref position, ref segmentation);
			break;
		case DepthState.Behind:
			UpdateCursor(skeleton, JointType.HandRight, ref position, ref segmentation);
			break;
		}
	}

	/// <summary>
	/// From Undetermined, the nearer hand wins outright; after that, the other hand must be more
	/// than 0.1 closer to take over. Example: in Forward with left Z 2.0 and right Z 1.95, the
	/// state stays Forward because 1.9 &lt; 1.95; with right Z 1.85 it flips to Behind.
	/// </summary>
	private DepthState DetermineHandState(int playerId, SkeletonPoint pLeft, SkeletonPoint pRight)
	{
		if (m_handStateZ[playerId] == DepthState.Undetermined)
		{
			if (pLeft.Z < pRight.Z)
			{
				return DepthState.Forward;
			}
			return DepthState.Behind;
		}
		if (m_handStateZ[playerId] == DepthState.Forward && pLeft.Z - 0.1f > pRight.Z)
		{
			return DepthState.Behind;
		}
		if (m_handStateZ[playerId] == DepthState.Forward && pLeft.Z - 0.1f < pRight.Z)
		{
			return DepthState.Forward;
		}
		if (m_handStateZ[playerId] == DepthState.Behind && pLeft.Z < pRight.Z - 0.1f)
		{
			return DepthState.Forward;
		}
		if (m_handStateZ[playerId] == DepthState.Behind && pLeft.Z > pRight.Z - 0.1f)
		{
			return DepthState.Behind;
		}
		return DepthState.Undetermined;
	}
}
