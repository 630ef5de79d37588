/*
 * Animates one bone's rotation from keyframes stored as time and angle pairs in frames, which must
 * be sorted by time. Apply finds the keys around the current time, eases between them with the
 * base class curve, and interpolates the angle the short way round. It then moves bone.rotation
 * toward bone.data.rotation plus that angle by the fraction alpha.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Spine {
	public class RotateTimeline : CurveTimeline {
		protected const int PREV_FRAME_TIME = -2;
		protected const int FRAME_VALUE = 1;

		internal int boneIndex;
		internal float[] frames; // time, angle, ...

		public RotateTimeline (int frameCount)
			: base(frameCount) {
			// Each key takes two floats, so 3 keys need 6 slots, and SetFrame(2, ...) writes the
			// time to slot 4 and the angle to slot 5.
			frames = new float[frameCount << 1];
		}

		public int BoneIndex {
			get { return boneIndex; }
			set { boneIndex = value; }
		}

		public float[] Frames {
			get { return frames; }
			set { frames = value; }
		}

		/// <summary>Sets the time and angle of the specified keyframe.</summary>
		public void SetFrame (int frameIndex, float time, float angle) {
			frameIndex <<= 1;
			frames[frameIndex] = time;
			frames[frameIndex + 1] = angle;
		}

		override public void Apply (Skeleton skeleton, float lastTime, float time, List<Event> firedEvents, float alpha) {
			float[] frames = this.frames;
			if (time < frames[0]) return; // Time is before first frame.

			Bone bone = skeleton.bones[boneIndex];

			if (time >= frames[frames.Length - 2]) { // Time is after last frame.
				// The difference is wrapped into -180 to 180, so a 350 degree gap becomes a 10
				// degree turn the other way.
				float amount = bone.data.rotation + frames[frames.Length - 1] - bone.rotation;
				while (amount > 180) amount -= 360;
				while (amount < -180) amount += 360;
				bone.rotation += amount * alpha;
				return;
			}

			// Interpolate between the last frame and the current frame.
			int frameIndex = Animation.binarySearch(frames, time, 2);
			float prevFrameValue = frames[frameIndex - 1];
			float frameTime = frames[frameIndex];
			// With keys at times 1 and 2 and time 1.25, percent is 1 - (-0.75 / -1) = 0.25. The
			// curve index (frameIndex >> 1) - 1 names the earlier key, so slot 4 gives 1.
			float percent = 1 - (time - frameTime) / (frames[frameIndex + PREV_FRAME_TIME] - frameTime);
			percent = GetCurvePercent((frameIndex >> 1) - 1, percent < 0 ? 0 : (percent > 1 ? 1 : percent));

			// Angles 170 and -170 give -340, which wraps to 20, so the bone passes through 180
			// instead of sweeping back through 0.
			float rotationAmount = frames[frameIndex + FRAME_VALUE] - prevFrameValue;

			while (rotationAmount > 180)
				rotationAmount -= 360;
			while (rotationAmount < -180)
				rotationAmount += 360;

			rotationAmount = bone.data.rotation + (prevFrameValue + rotationAmount * percent) - bone.rotation;

			while (rotationAmount > 180)
				rotationAmount -= 360;
			while (rotationAmount < -180)
				rotationAmount += 360;

			bone.rotation += rotationAmount * alpha;
		}
	}
}
