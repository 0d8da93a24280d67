/*
 * Holds score tables. Standard stores one ItemStandard per StandardItem, using the enum value as
 * an array index. ItemStandard and BMIStandard walk their ScoreStandard bands in insertion order
 * and return the Score of the first band that matches, or 0 when none does, so the order bands are
 * added in decides overlaps. ScoreStandard bounds default to float.MinValue and float.MaxValue, so
 * a bound that is never set stays open.
 */
using System.Collections.Generic;
using System.Linq;

namespace dalrara.galralor.client.Classes
{
    public class Standard
    {
        /// <summary>
        /// The enum is cast to byte and used as an index; values above 5 read as null and writes to
        /// them are ignored.
        /// </summary>
        public ItemStandard this[StandardItem item]
        {
            get
            {
                byte idx = (byte)item;
                if (idx > mStandard.Length - 1)
                {
                    return null;
                }
                return mStandard[idx];
            }
            set
            {
                byte idx = (byte)item;
                if (idx > mStandard.Length - 1)
                {
                    return;
                }
                mStandard[idx] = value;
            }
        }

        /// <summary>
        /// Six slots, each null until it is assigned through the indexer.
        /// </summary>
        private ItemStandard[] mStandard = new ItemStandard[6];

        /// <summary>
        /// True when result is strictly below the Low of the M1000 band scoring 100; the item must
        /// be set and must contain such a band.
        /// </summary>
        public bool M8001KHasAddition(float result)
        {
            return result < this[StandardItem.M1000].Standard.Where(c=>c.Score == 100).FirstOrDefault().Low;
        }

        public bool OneMinuteHasAddition(byte result)
        {
            // True when result is strictly above the Low of the BodyUp band scoring 100, with the
            // same requirement on that band.
            return result > this[StandardItem.BodyUp].Standard.Where(c => c.Score == 100).FirstOrDefault().Low;
        }
    }

    public class ItemStandard
    {
        private List<ScoreStandard> _Standard = new List<ScoreStandard>();

        public List<ScoreStandard> Standard
        {
            get
            {
                return _Standard;
            }
        }

        public void Add(ScoreStandard standard)
        {
            _Standard.Add(standard);
        }

        /// <summary>
        /// Bands are half-open [Low, High), so a band from 60 to 70 matches 60 but not 70.
        /// </summary>
        public byte GetScore(float result)
        {
            foreach (ScoreStandard ss in _Standard)
            {
                if (ss.InScoreRange(result))
                {
                    return ss.Score;
                }
            }
            return 0;
        }

        /// <summary>
        /// Here Low is the upper bound, for results where smaller is better: a band with Low 14 and
        /// High 13 matches 13.5 and 14 but not 13.
        /// </summary>
        public byte GetAscScore(float result)
        {
            foreach (ScoreStandard ss in _Standard)
            {
                if (ss.InAscScoreRange(result))
                {
                    return ss.Score;
                }
            }
            return 0;
        }

        /// <summary>
        /// Exact Low matches over all bands win first, then the first band strictly between Low and
        /// High; with bands 10–20 and 20–30, a result of 20 hits the second band and 15 hits the
        /// first.
        /// </summary>
        public byte GetEqualScore(float result)
        {
            foreach (ScoreStandard item in _Standard)
            {
                if (item.Low == result)
                {
                    return item.Score;
                }
            }
            var equalItem = _Standard.Where(c => result > c.Low && result < c.High).FirstOrDefault();
            if (equalItem != null)
            {
                return equalItem.Score;
            }
            return 0;
        }
    }

    public class BMIStandard
    {
        private List<ScoreStandard> _MaleStandard = new List<ScoreStandard>();

        private List<ScoreStandard> _FemaleStandard = new List<ScoreStandard>();

        public void Add(byte sex, ScoreStandard standard)
        {
            if (sex == 1)
            {
                _MaleStandard.Add(standard);
            }
            else
            {
                _FemaleStandard.Add(standard);
            }
        }

        public byte GetScore(byte  sex, float height, float weight)
        {
            byte result = 0;
            // Height is in centimetres and weight in kilograms, so 170 and 65 give 65 / (1.7 ×
            // 1.7) ≈ 22.49.
            float bmi = weight / ((height/100) * (height/100));
            // Sex 1 picks the male list and any other value picks the female list, the same rule
            // Add uses.
            List<ScoreStandard> std = sex == 1 ? _MaleStandard : _FemaleStandard;
            foreach (ScoreStandard ss in std)
            {
                if (ss.InBMIRange(bmi))
                {
                    result = ss.Score;
                    break;
                }
            }
            return result;
        }
    }

    public class ScoreStandard
    {
        public bool InScoreRange(float result)
        {
            return result >= _Low && result < _High;
        }

        public bool InAscScoreRange(float result)
        {
            return result > _High && result <= _Low;
        }

        /// <summary>
        /// Both ends are inclusive, so where adjacent bands share a bound, the earlier band in the
        /// list takes that value.
        /// </summary>
        public bool InBMIRange(float result)
        {
            return result >= _Low && result <= _High;
        }

        public byte Score { get; set; }

        public float High
        {
            get
            {
                return _High;
            }
            set
            {
                _High = value;
            }
        }

        public float Low
        {
            get
            {
                return _Low;
            }
            set
            {
                _Low = value;
            }
        }

        public string Grade { get; set; }

        private float _Low = float.MinValue;
        private float _High = float.MaxValue;
    }
}
