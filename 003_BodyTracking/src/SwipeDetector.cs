using a;
using Microsoft.Kinect;
using System.Collections.Generic;

namespace BodyTracking
{
    /// <summary>
    /// Detects horizontal hand swipes for up to two players, the first primary body filling
    /// LeftSwipe and the second filling RightSwipe.
    /// </summary>
    class SwipeDetector : A.IBodyGesture
    {
        public bool InProgress
        {
            get
            {
                return this.inProgress;
            }
        }

        public bool Completed
        {
            get
            {
                return this.completed;
            }
        }

        private KinectOverlay overlay;

        public SwipeState LeftSwipe
        {
            get
            {
                return this.leftSwipe;
            }
        }

        public SwipeState RightSwipe
        {
            get
            {
                return this.rightSwipe;
            }
        }

        private SwipeState leftSwipe;
        private SwipeState rightSwipe;
        private bool inProgress;
        private bool completed;
        /// <summary>
        /// Each list keeps the last 60 X positions of one hand, oldest first.
        /// </summary>
        private List<float> firstLeftHand = new List<float>(60);
        private List<float> firstRightHand = new List<float>(60);
        private List<float> secondLeftHand = new List<float>(60);
        private List<float> secondRightHand = new List<float>(60);

        public SwipeDetector(KinectOverlay overlay)
        {
            this.overlay = overlay;
            this.Reset();

            return;
        }

        public void Reset()
        {
            this.leftSwipe = SwipeState.None;
            this.rightSwipe = SwipeState.None;
            this.completed = false;
            this.inProgress = false;
            this.firstLeftHand.Clear();
            this.firstRightHand.Clear();
            this.secondLeftHand.Clear();
            this.secondRightHand.Clear();

            return;
        }

        public void Update(SwipeState expected)
        {
            // Both bodies are read each call; a missing one leaves its histories untouched rather
            // than cleared.
            Body first = TrackedBody.ToSensorBody(this.overlay.FirstPrimaryBody());
            Body second = TrackedBody.ToSensorBody(this.overlay.SecondPrimaryBody());
            this.TrackBody(first, true);
            this.TrackBody(second, false);
            this.EvaluateCompletion(expected, first, second);

            return;
        }

        private void TrackBody(Body body, bool isFirst)
        {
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

        public void TrackSwipe(List<float> history, Microsoft.Kinect.CameraSpacePoint point, bool isFirst, bool isLeftHand)
        {
            // Drops the oldest sample so the window never grows past 60 entries.
            if (history.Count == 60)
            {
                history.RemoveAt(0);
            }
            history.Add(point.X);
            int minIndex = 0;
            // Start values of 5 and -5 assume hand X stays within plus or minus 5 metres of camera
            // space.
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
            // A travel over 0.4 m within the window counts as a swipe; for example X going from
            // -0.2 to 0.25 gives 0.45.
            if (numMax - numMin > 0.4f)
            {
                // Minimum after maximum means the hand moved toward lower X; only the right hand
                // can report this direction.
                if (minIndex > maxIndex)
                {
                    if (isFirst)
                    {
                        // The first swipe per player sticks until Reset; later swipes are ignored.
                        if (this.leftSwipe == SwipeState.None && !isLeftHand)
                        {
                            this.leftSwipe = SwipeState.Left;
                        }
                    }
                    else if (this.rightSwipe == SwipeState.None && !isLeftHand)
                    {
                        this.rightSwipe = SwipeState.Left;
                    }
                }
                else if (minIndex < maxIndex)
                {
                    // Maximum after minimum means movement toward higher X, accepted only from the
                    // left hand.
                    if (isFirst)
                    {
                        if (this.leftSwipe == SwipeState.None && isLeftHand)
                        {
                            this.leftSwipe = SwipeState.Right;
                        }
                    }
                    else if (this.rightSwipe == SwipeState.None && isLeftHand)
                    {
                        this.rightSwipe = SwipeState.Right;
                    }
                }
                // Clearing after a detected swipe stops the same motion from being reported on the
                // next frames.
                history.Clear();
            }

            return;
        }

        private void EvaluateCompletion(SwipeState expected, Body first, Body second)
        {
            // Ready to judge once every present player has swiped: one player alone, or both
            // players both swiped.
            if (this.leftSwipe != SwipeState.None && second == null || (this.rightSwipe != SwipeState.None && first == null || this.leftSwipe != SwipeState.None && this.rightSwipe != SwipeState.None))
            {
                this.inProgress = true;
                // With two players, completion needs both swipes to equal the expected direction.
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
