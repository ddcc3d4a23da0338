/*
 * Watches the hands of up to two bodies for horizontal swipes, records one swipe result per body,
 * and then decides whether the recorded results match an expected layout. SetState is meant to run
 * once per frame: it feeds each body's hand X positions into rolling 60-sample histories, then
 * evaluates completion. A body's result stays fixed after its first counted swipe until Release
 * clears it. Content and Resource expose the first and second body's results, IsLoaded whether a
 * result counts yet, and IsReady whether it matched.
 */
using Core2;
using Microsoft.Kinect;
using System.Collections.Generic;

namespace BodyTracking
{
    class SwipeDetector : Core.IContentSlot
    {
        public bool IsLoaded()
        {
            return this.inProgress;
        }

        public bool IsReady()
        {
            return this.completed;
        }

        private KinectOverlay overlay;

        public Layout Content()
        {
            return this.leftSwipe;
        }

        public Layout Resource()
        {
            return this.rightSwipe;
        }

        private Layout leftSwipe;
        private Layout rightSwipe;
        private bool inProgress;
        private bool completed;
        /// <summary>
        /// One X history per hand per body, each holding at most 60 samples.
        /// </summary>
        private List<float> firstLeftHand = new List<float>(60);
        private List<float> firstRightHand = new List<float>(60);
        private List<float> secondLeftHand = new List<float>(60);
        private List<float> secondRightHand = new List<float>(60);

        public SwipeDetector(KinectOverlay overlay)
        {
            this.overlay = overlay;
            // Release also serves as the initializer, so a new detector starts in the same state
            // as a released one.
            this.Release();

            return;
        }

        public void Release()
        {
            this.leftSwipe = Layout.Compact;
            this.rightSwipe = Layout.Compact;
            this.completed = false;
            this.inProgress = false;
            this.firstLeftHand.Clear();
            this.firstRightHand.Clear();
            this.secondLeftHand.Clear();
            this.secondRightHand.Clear();

            return;
        }

        public void SetState(Layout expected)
        {
            Body first = TrackedBody.ToSensorBody(this.overlay.Hint());
            Body second = TrackedBody.ToSensorBody(this.overlay.Target());
            this.TrackBody(first, true);
            this.TrackBody(second, false);
            this.EvaluateCompletion(expected, first, second);

            return;
        }

        private void TrackBody(Body body, bool isFirst)
        {
            // A missing body leaves its histories as they are.
            if (body == null)
            {
                return;
            }
            CameraSpacePoint left = body.Joints[JointType.HandLeft].Position;
            CameraSpacePoint right = body.Joints[JointType.HandRight].Position;
            if (isFirst)
            {
                this.TrackSwipe(this.firstLeftHand, left, isFirst, true);
                this.TrackSwipe(this.firstRightHand, right, isFirst, false);
                return;
            }
            this.TrackSwipe(this.secondLeftHand, left, isFirst, true);
            this.TrackSwipe(this.secondRightHand, right, isFirst, false);
        }

        /// <summary>
        /// Keeps the last 60 X values, finds the indices of the lowest and highest, and treats a
        /// spread above 0.4 as a swipe. The starting bounds of 5 and -5 are replaced by the first
        /// sample, so they assume X stays within that span.
        /// </summary>
        public void TrackSwipe(List<float> history, Microsoft.Kinect.CameraSpacePoint point, bool isFirst, bool isLeftHand)
        {
            if (history.Count == 60)
            {
                history.RemoveAt(0);
            }
            history.Add(point.X);
            int minIndex = 0;
            float numMin = 5f;
            float numMax = -5f;
            int maxIndex = 0;
            for (int index = 0; index < history.Count; index++)
            {
                if (history[index] < numMin)
                {
                    minIndex = index;
                    numMin = history[index];
                }
                if (history[index] > numMax)
                {
                    maxIndex = index;
                    numMax = history[index];
                }
            }
            if (numMax - numMin > 0.4f)
            {
                // A max earlier than the min means X fell over time, which counts only for the
                // right hand, as Wide; a min earlier than the max means X rose, which counts only
                // for the left hand, as Stacked. Example: samples 0.3, 0.1, -0.2 give a spread of
                // 0.5 with the min at index 2 and the max at index 0.
                if (minIndex > maxIndex)
                {
                    if (isFirst)
                    {
                        if (this.leftSwipe == Layout.Compact && !isLeftHand)
                        {
                            this.leftSwipe = Layout.Wide;
                        }
                    }
                    else if (this.rightSwipe == Layout.Compact && !isLeftHand)
                    {
                        this.rightSwipe = Layout.Wide;
                    }
                }
                else if (minIndex < maxIndex)
                {
                    if (isFirst)
                    {
                        if (this.leftSwipe == Layout.Compact && isLeftHand)
                        {
                            this.leftSwipe = Layout.Stacked;
                        }
                    }
                    else if (this.rightSwipe == Layout.Compact && isLeftHand)
                    {
                        this.rightSwipe = Layout.Stacked;
                    }
                }
                // The history is cleared after any large spread, even one from a hand that is not
                // counted, so the same motion is not read twice.
                history.Clear();
            }

            return;
        }

        private void EvaluateCompletion(Layout expected, Body first, Body second)
        {
            // A result counts when the body that swiped is the only one present, or when both
            // bodies have one; until then inProgress and completed keep their previous values.
            if (this.leftSwipe != Layout.Compact && second == null || (this.rightSwipe != Layout.Compact && first == null || this.leftSwipe != Layout.Compact && this.rightSwipe != Layout.Compact))
            {
                this.inProgress = true;
                // When both bodies are present, both results must equal expected.
                if (expected == this.leftSwipe && second == null || (expected == this.rightSwipe && first == null || expected == this.leftSwipe && expected == this.rightSwipe))
                {
                    this.completed = true;
                }
                else
                {
                    this.completed = false;
                }
            }

            return;
        }
    }
}
