/*
 * Gives a value between from and to for elapsed time t out of total, shaped by one of the named
 * easing curves. calcEasing turns time into a progress fraction clamped to 0..1. Rate maps that
 * fraction through the chosen curve, and InOut and Bounce are shared pieces for the symmetric and
 * bouncing kinds.
 */
using System;

namespace Easing
{
    /// <summary>
    /// 経過時間tから、fromからtoへ動く途中の値を求める
    /// </summary>
    public class Easing
    {
        /// <summary>
        /// from is an int and to a float, in that order after total. A total of zero or less jumps
        /// straight to progress 1, which gives to. Example: t 0.5, total 1, from 0, to 10, IN_QUAD
        /// gives x 0.5, rate 0.25, result 2.5.
        /// </summary>
        public double calcEasing(double t, double total, float to, int from, TYPE type)
        {
            // Clamping means t before 0 or after total holds at from or to instead of
            // extrapolating.
            double x = total <= 0 ? 1.0 : Math.Max(0.0, Math.Min(1.0, t / total));
            return from + (to - from) * Rate(x, type);
        }

        /// <summary>
        /// Every curve starts at 0 when x is 0 and ends at 1 when x is 1. Any TYPE not listed falls
        /// to the linear default.
        /// </summary>
        static double Rate(double x, TYPE type)
        {
            switch (type)
            {
                case TYPE.IN_QUAD: return x * x;
                case TYPE.OUT_QUAD: return 1 - Math.Pow(1 - x, 2);
                case TYPE.IN_OUT_QUAD: return InOut(x, 2);
                case TYPE.IN_CUBIC: return Math.Pow(x, 3);
                case TYPE.OUT_CUBIC: return 1 - Math.Pow(1 - x, 3);
                case TYPE.IN_OUT_CUBIC: return InOut(x, 3);
                case TYPE.IN_QUART: return Math.Pow(x, 4);
                case TYPE.OUT_QUART: return 1 - Math.Pow(1 - x, 4);
                case TYPE.IN_OUT_QUART: return InOut(x, 4);
                case TYPE.IN_QUINT: return Math.Pow(x, 5);
                case TYPE.OUT_QUINT: return 1 - Math.Pow(1 - x, 5);
                case TYPE.IN_OUT_QUINT: return InOut(x, 5);
                case TYPE.IN_SINE: return 1 - Math.Cos(x * Math.PI / 2);
                case TYPE.OUT_SINE: return Math.Sin(x * Math.PI / 2);
                case TYPE.IN_OUT_SINE: return (1 - Math.Cos(x * Math.PI)) / 2;
                // The exponential kinds return their endpoints directly, because the formula alone
                // gives 2^-10 rather than 0 at x 0, and likewise just short of 1 at the other end.
                case TYPE.IN_EXP: return x == 0 ? 0 : Math.Pow(2, 10 * x - 10);
                case TYPE.OUT_EXP: return x == 1 ? 1 : 1 - Math.Pow(2, -10 * x);
                case TYPE.IN_OUT_EXP:
                    if (x == 0 || x == 1) return x;
                    return x < 0.5 ? Math.Pow(2, 20 * x - 10) / 2 : (2 - Math.Pow(2, -20 * x + 10)) / 2;
                case TYPE.IN_CIRC: return 1 - Math.Sqrt(1 - x * x);
                case TYPE.OUT_CIRC: return Math.Sqrt(1 - Math.Pow(x - 1, 2));
                case TYPE.IN_OUT_CIRC:
                    return x < 0.5 ? (1 - Math.Sqrt(1 - 4 * x * x)) / 2 : (Math.Sqrt(1 - Math.Pow(-2 * x + 2, 2)) + 1) / 2;
                case TYPE.IN_BOUNCE: return 1 - Bounce(1 - x);
                case TYPE.OUT_BOUNCE: return Bounce(x);
                case TYPE.IN_OUT_BOUNCE: return x < 0.5 ? (1 - Bounce(1 - 2 * x)) / 2 : (1 + Bounce(2 * x - 1)) / 2;
                default: return x;
            }
        }

        //前半は加速、後半は減速
        static double InOut(double x, int power)
        {
            // Both halves meet at 0.5 at the midpoint. Example with power 2: x 0.25 gives (0.5)^2
            // / 2 = 0.125, and x 0.75 gives 1 - 0.125 = 0.875.
            return x < 0.5 ? Math.Pow(2 * x, power) / 2 : 1 - Math.Pow(-2 * x + 2, power) / 2;
        }

        //跳ねながら止まる
        static double Bounce(double x)
        {
            // n is d squared, so the first arc reaches exactly 1 at x = 1/d. Each later arc is a
            // smaller bounce peaking at 0.75, 0.9375 and 0.984375. At x = 1 the last arc gives
            // 0.015625 + 0.984375 = 1.
            const double n = 7.5625, d = 2.75;
            if (x < 1 / d) return n * x * x;
            if (x < 2 / d) { x -= 1.5 / d; return n * x * x + 0.75; }
            if (x < 2.5 / d) { x -= 2.25 / d; return n * x * x + 0.9375; }
            x -= 2.625 / d;
            return n * x * x + 0.984375;
        }
    }
}
