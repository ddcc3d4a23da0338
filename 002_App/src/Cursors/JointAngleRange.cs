/*
 * Tests whether the angle of the line between two joints falls inside a window of degrees. Going
 * by the arithmetic, MinAngle is the window's center and MaxAngle its half-width, so the bounds
 * are MinAngle - MaxAngle and MinAngle + MaxAngle. IsInRange gets the joint angle from Angle and
 * compares it with these bounds. It also handles windows that wrap past 0 or 360.
 */
using Microsoft.Kinect;

namespace App.Cursors
{
    /// <summary>
    /// 两个关节间的角度范围
    /// </summary>
    internal class JointAngleRange
    {
        /// <summary>
        /// 获取关节A
        /// </summary>
        private JointType jointA;

        /// <summary>
        /// 获取关节B
        /// </summary>
        private JointType jointB;

        /// <summary>
        /// 检测最小角度
        /// </summary>
        private double lowerMin;

        /// <summary>
        /// 检测最大角度
        /// </summary>
        private double upperMax;

        /// <summary>
        /// 获取关节A
        /// </summary>
        public JointType FromJoint { get => jointA; private set => jointA = value; }

        /// <summary>
        /// 获取关节B
        /// </summary>
        public JointType ToJoint { get => jointB; private set => jointB = value; }

        /// <summary>
        /// 检测最小角度
        /// </summary>
        public double MinAngle { get => lowerMin; private set => lowerMin = value; }

        /// <summary>
        /// 检测最大角度
        /// </summary>
        public double MaxAngle { get => upperMax; private set => upperMax = value; }

        public JointAngleRange(JointType jointA, JointType jointB, double lowerMin, double upperMax)
        {
            FromJoint = jointA;
            ToJoint = jointB;
            MinAngle = lowerMin;
            MaxAngle = upperMax;
        }

        /// <summary>
        /// 是否符合关系结果
        /// </summary>
        /// <param name="skeleton"></param>
        /// <returns></returns>
        public bool IsInRange(Skeleton skeleton)
        {
            // A missing skeleton never matches.
            if (skeleton == null) { return false; }

            //目标返回结果
            bool isMatching = true;

            // 上限
            double magnitude = MinAngle + MaxAngle;
            // 下限
            double chasm = MinAngle - MaxAngle;
            // 骨骼点间的角度位置
            double value = Angle(skeleton.Joints[FromJoint].Position, skeleton.Joints[ToJoint].Position);

            // 检测结果
            if (magnitude >= 360.0 || chasm < 0.0)
            {
                // A wrapping window becomes two open-ended bounds. For center 0 and half-width 10,
                // the bounds -10 and 10 become 350 and 10.
                chasm = chasm < 0.0 ? 360.0 + chasm : chasm;
                magnitude %= 360.0;

                // This equals value >= lower or value <= upper. With bounds 350 and 10, both 355
                // and 5 match, but 180 does not.
                isMatching = !(chasm > value) || !(value > magnitude);
            }
            else
            {
                // In the non-wrapping case, center 180 with half-width 10 requires the value to
                // lie in 170..190.
                isMatching = chasm <= value && magnitude >= value;
            }

            return isMatching;
        }

        /// <summary>
        /// 获取2个关节间的夹角
        /// </summary>
        /// <param name="startPos">开始关节</param>
        /// <param name="endPos">结束关节</param>
        /// <returns>夹角</returns>
        private double Angle(SkeletonPoint startPos, SkeletonPoint endPos)
        {
            SkeletonPoint buttonPos = new SkeletonPoint();
            buttonPos.X = startPos.X + endPos.X;
            buttonPos.Y = startPos.Y;
            // 上述计算得出开始关节与结束关节的边长值
            double begin = System.Math.Sqrt(System.Math.Pow(startPos.X - endPos.X, 2) + System.Math.Pow(startPos.Y - endPos.Y, 2));
            double end = endPos.X;
            double over = System.Math.Sqrt(System.Math.Pow(endPos.X - buttonPos.X, 2) + System.Math.Pow(endPos.Y - buttonPos.Y, 2));
            // 着 2 个关节的角度
            double angle = System.Math.Acos((begin * begin + end * end - over * over) / (2 * begin * end)) * 180 / System.Math.PI;
            // 修正最终角度
            if (startPos.Y < endPos.Y) { angle = 360 - angle; }

            // The result is in degrees. When the start joint is lower than the end joint, the Acos
            // result is mirrored to 360 minus itself, so results span 0..360 rather than Acos's
            // 0..180.
            return angle;
        }
    }
}
