// Stand-in for the Spine runtime (spine-csharp), written for this project: the seven types that
// src/Spine/RotateTimeline.cs and ScaleTimeline.cs need. It is compiled into the game assembly
// because those files read its internal members.
using System.Collections.Generic;

namespace Spine {
	public class Event {
	}

	public class BoneData {
		internal float rotation, scaleX = 1, scaleY = 1;
	}

	public class Bone {
		internal BoneData data;
		internal float x, y, rotation, scaleX = 1, scaleY = 1;

		public Bone (BoneData data) {
			this.data = data;
		}
	}

	public class Skeleton {
		internal List<Bone> bones = new List<Bone>();
	}

	public class Animation {
		/// <summary>Index of the first keyframe after target; values holds step floats per keyframe,
		/// the keyframe's time first. Target lies before the last keyframe.</summary>
		internal static int binarySearch (float[] values, float target, int step) {
			int low = 1, high = values.Length / step - 1;
			while (low < high) {
				int mid = (low + high) >> 1;
				if (values[mid * step] <= target) low = mid + 1;
				else high = mid;
			}
			return low * step;
		}
	}

	public abstract class CurveTimeline {
		// Per keyframe interval: the two bezier control points (cx1, cy1, cx2, cy2); all zero is linear.
		internal float[] curves;

		public CurveTimeline (int frameCount) {
			curves = new float[(frameCount - 1) * 4];
		}

		abstract public void Apply (Skeleton skeleton, float lastTime, float time, List<Event> firedEvents, float alpha);

		/// <summary>Eases the linear percent between keyframes frameIndex and frameIndex + 1.</summary>
		public float GetCurvePercent (int frameIndex, float percent) {
			int i = frameIndex * 4;
			if (i >= curves.Length || (curves[i] == 0 && curves[i + 1] == 0 && curves[i + 2] == 0 && curves[i + 3] == 0)) return percent;
			float low = 0, high = 1, t = percent;
			for (int n = 0; n < 20; n++) {
				t = (low + high) / 2;
				if (bezier(t, curves[i], curves[i + 2]) < percent) low = t;
				else high = t;
			}
			return bezier(t, curves[i + 1], curves[i + 3]);
		}

		static float bezier (float t, float c1, float c2) {
			float u = 1 - t;
			return 3 * u * u * t * c1 + 3 * u * t * t * c2 + t * t * t;
		}
	}

	public class TranslateTimeline : CurveTimeline {
		internal int boneIndex;
		internal float[] frames; // time, x, y, ...

		public TranslateTimeline (int frameCount)
			: base(frameCount) {
			frames = new float[frameCount * 3];
		}

		override public void Apply (Skeleton skeleton, float lastTime, float time, List<Event> firedEvents, float alpha) {
			if (time < frames[0]) return;
			Bone bone = skeleton.bones[boneIndex];
			float x, y;
			if (time >= frames[frames.Length - 3]) {
				x = frames[frames.Length - 2];
				y = frames[frames.Length - 1];
			} else {
				int frameIndex = Animation.binarySearch(frames, time, 3);
				float frameTime = frames[frameIndex];
				float percent = 1 - (time - frameTime) / (frames[frameIndex - 3] - frameTime);
				percent = GetCurvePercent(frameIndex / 3 - 1, percent < 0 ? 0 : (percent > 1 ? 1 : percent));
				x = frames[frameIndex - 2] + (frames[frameIndex + 1] - frames[frameIndex - 2]) * percent;
				y = frames[frameIndex - 1] + (frames[frameIndex + 2] - frames[frameIndex - 1]) * percent;
			}
			bone.x += (x - bone.x) * alpha;
			bone.y += (y - bone.y) * alpha;
		}
	}
}
