/*
 * Computes positions for a number of transforms and writes them to each transform's world
 * position. Each concrete formation maps an index to a point, scales it by Scale and hands it to
 * SetTransform. SetTransform leaves alone any transform that was given a custom position, until
 * ClearCustoms is called. CircleFormation works out its points once, in Recalc, while the other
 * shapes derive them from the index on every Apply.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace Formation
{
    public abstract class IFormation
    {
        protected int _count;
        protected float _scale;

        /// <summary>
        /// Keyed by transform; SetTransform checks only whether a transform is present, so a custom
        /// position sticks through later Apply calls.
        /// </summary>
        private Dictionary<Transform, Vector3> _customPositions = new Dictionary<Transform, Vector3>();

        protected IFormation(int count = 0, float scale = 1)
        {
            _count = count;
            _scale = scale;
        }

        public int Count { get => _count; }

        public float Scale
        {
            get
            {
                return _scale;
            }
            set
            {
                _scale = value;
            }
        }

        public abstract void Apply(Transform transform, int index);

        /// <summary>
        /// Moves the transform at once and marks it, so later layouts skip it.
        /// </summary>
        public void SetCustomPosition(Transform transform, Vector3 position)
        {
            transform.position = position;
            _customPositions[transform] = position;
        }

        public void ClearCustoms()
        {
            _customPositions.Clear();
        }

        protected void SetTransform(Transform transform, Vector3 position)
        {
            if (_customPositions.ContainsKey(transform))
            {
                return;
            }
            transform.position = position;
        }
    }

    public class CircleFormation : IFormation
    {
        float _range;
        List<Vector3> _preCalcs;

        public CircleFormation(int count, float range) : base(count)
        {
            _range = range;
            _preCalcs = new List<Vector3>(count);

            Recalc();
        }

        public void Recalc()
	    {
		    _preCalcs.Clear();
		    // Grid spacing grows with range and shrinks with count: range 10 and count 4 give 10 *
		    // 0.707 / 2, about 3.54.
		    float stride = _range * 0.707f / Mathf.Sqrt (_count);
		    List<Vector2> poses = new List<Vector2> ();
		    Vector2 pos_a = Vector2.zero;
		    Vector2 pos_b = Vector2.zero;
		    // Walks columns outward from the origin and mirrors each grid point into all four
		    // quadrants, keeping points inside the disc of radius _range; the points on the axes
		    // come out more than once, hence the de-duplication below.
		    for (int i = 0; stride > 0 && pos_a.x <= _range; i++) {
			    pos_a.x = i * stride;
			    pos_b.x = -i * stride;
			    for (int j = 0; new Vector2 (pos_a.x, j * stride).sqrMagnitude <= _range * _range; j++) {
				    pos_a.y = j * stride;
				    pos_b.y = -j * stride;
				    poses.Add (pos_a);
				    poses.Add (pos_b);
				    poses.Add (new Vector2 (pos_a.x, pos_b.y));
				    poses.Add (new Vector2 (pos_b.x, pos_a.y));
			    }
			    pos_a.y = 0;
			    pos_b.y = 0;
		    }
		    poses = poses.GroupBy (p => p).Select (p => p.Key).ToList (); //去重

		    poses.Shuffle ();
		    if (poses.Count < _count) {
			    Debug.LogWarning ("动物过于密集  请加大放置范围！");
		    }
		    // Draws points without repeats from the shuffled grid; if the grid holds fewer than
		    // _count points, every point is instead a random spot in the disc.
		    for (int i = 0; i < _count; i++) {
			    Vector2 pre_calc_pos = Vector2.zero;
			    if (poses.Count < _count) {
				    pre_calc_pos = Random.insideUnitCircle * _range;
			    } else {
				    int index = Random.Range (0, poses.Count);
				    pre_calc_pos = poses [index];
				    poses.RemoveAt (index);
			    }
			    _preCalcs.Add (new Vector3(pre_calc_pos.x,0,pre_calc_pos.y));
		    }
	    }

        /// <summary>
        /// Points are stored unscaled, so a change to Scale takes effect on the next Apply without
        /// a Recalc.
        /// </summary>
        public override void Apply(Transform transform, int index)
        {
            SetTransform(transform, _preCalcs[index] * _scale);
        }
    }

    public class RowFormation : IFormation
    {
        float _span;

        public RowFormation(int count, float span) : base(count)
        {
            _span = span;
        }

        public override void Apply(Transform transform, int index)
        {
            SetTransform(transform, new Vector3(_span * index, 0, 0) * _scale);
        }
    }

    public class ColumnFormation : IFormation
    {
        float _span;

        public ColumnFormation(int count, float span) : base(count)
        {
            _span = span;
        }

        public override void Apply(Transform transform, int index)
        {
            SetTransform(transform, new Vector3(0, 0, _span * index) * _scale);
        }
    }

    public class SquareFormation : IFormation
    {
        int _size;
        float _span;

        /// <summary>
        /// _size is the smallest side whose square holds count, e.g. 10 gives 4, and Apply fills
        /// rows of that width: index 5 lands at (span, 0, span).
        /// </summary>
        public SquareFormation(int count, float span) : base(count)
        {
            for (int i = 1; i <= count; ++i)
            {
                if (i * i >= count)
                {
                    _size = i;
                    break;
                }
            }
            _span = span;
        }

        public override void Apply(Transform transform, int index)
        {
            SetTransform(transform, new Vector3((index % _size) * _span, 0, (index / _size) * _span) * _scale);
        }
    }

    public class CustomFormation : IFormation
    {
        public string Name;
        List<Vector3> _points;

        /// <summary>
        /// Count is read with ?. so the base call runs before the null check throws; the list is
        /// copied so later changes by the caller do not move the points.
        /// </summary>
        public CustomFormation(List<Vector3> points) : base(points?.Count ?? 0)
        {
            if (points == null)
            {
                throw new System.ArgumentNullException("points");
            }
            _points = new List<Vector3>(points);
        }

        public override void Apply(Transform transform, int index)
        {
            if (index < 0 || index >= _points.Count)
            {
                throw new System.ArgumentOutOfRangeException("index");
            }
            SetTransform(transform, _points[index] * _scale);
        }
    }

    public class NoFormation : IFormation
    {
        /// <summary>
        /// Apply does nothing, so transforms stay where they are, yet Count still reports the given
        /// number so the controller's count check and loop see it.
        /// </summary>
        public NoFormation(int count) : base(0)
        {
            _count = count;
        }

        public override void Apply(Transform transform, int index)
        {
        }
    }
}
