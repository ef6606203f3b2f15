using System;
using UnityEngine;

namespace EduUtils.Visual
{
    /// <summary>
    /// Shows one of its direct children at a time.
    /// </summary>
    public class ObjectSequence : MonoBehaviour
    {
        [SerializeField]
        int currentChildIndex;

        /// <summary>
        /// The direct children in order; read from the transform, so it works on a prefab too.
        /// </summary>
        public GameObject[] children
        {
            get
            {
                var result = new GameObject[transform.childCount];
                for (int i = 0; i < result.Length; i++)
                {
                    result[i] = transform.GetChild(i).gameObject;
                }
                return result;
            }
        }

        public GameObject CurrentChild
        {
            get { return transform.GetChild(currentChildIndex).gameObject; }
        }

        public uint CurrentChildIndex
        {
            get { return (uint)currentChildIndex; }
        }

        public void setCurrentChildIndex(int index)
        {
            currentChildIndex = index;
            GameObject[] all = children;
            for (int i = 0; i < all.Length; i++)
            {
                all[i].SetActive(i == index);
            }
        }
    }

    /// <summary>
    /// A particle effect that says once, when it has played for its duration, that it is done.
    /// </summary>
    public class ParticleSystemEvent : MonoBehaviour
    {
        public delegate void ParticlySystemDoneDelegate(ParticleSystemEvent target);

        public event ParticlySystemDoneDelegate ParticleSystemDone;

        /// <summary>
        /// Seconds the effect plays.
        /// </summary>
        public float duration = 1;

        float playedTime;
        bool done;

        void Update()
        {
            playedTime += Time.deltaTime;
            if (!done && playedTime >= duration)
            {
                done = true;
                if (ParticleSystemDone != null)
                {
                    ParticleSystemDone(this);
                }
                effectDone();
            }
        }

        protected virtual void effectDone()
        {
        }
    }

    /// <summary>
    /// The script of every effect prefab: says it is done, then removes its object.
    /// </summary>
    public class ParticleSystemCleaner : ParticleSystemEvent
    {
        protected override void effectDone()
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Times a move so that every distance is covered at the same pace: distance units in time
    /// seconds.
    /// </summary>
    public class TimeCalculator
    {
        readonly float distance;
        readonly float time;

        public TimeCalculator(float distance, float time)
        {
            this.distance = distance;
            this.time = time;
        }

        public float calcTime(Vector3 from, Vector3 to)
        {
            return Vector3.Distance(from, to) / distance * time;
        }
    }

    /// <summary>
    /// A bar whose width shows a part of a whole, from 0 to 1.
    /// </summary>
    public class ScalingBar : MonoBehaviour
    {
        [SerializeField]
        float value = 1;

        public float precentage
        {
            get { return value; }
            set
            {
                this.value = Mathf.Clamp(value, 0, 1);
                transform.localScale = new Vector3(this.value, transform.localScale.y, transform.localScale.z);
            }
        }

        public static float calculatePrecentage(float value, float max)
        {
            return Mathf.Clamp(value / max, 0, 1);
        }
    }

    /// <summary>
    /// A grid of objects in rows.
    /// </summary>
    public class GridRep : MonoBehaviour
    {
        public GridRow[] rows;

        public int Length
        {
            get { return rows.Length; }
        }

        public GridRow this[int index]
        {
            get { return rows[index]; }
        }
    }

    [Serializable]
    public class GridRow
    {
        public GameObject[] elements;

        public GameObject this[int index]
        {
            get { return elements[index]; }
        }
    }

    /// <summary>
    /// One row of sprite sequences, such as the digits of a number.
    /// </summary>
    [Serializable]
    public class MultiDimensionalSpriteArray
    {
        public ObjectSequence[] elements;

        public ObjectSequence this[int index]
        {
            get { return elements[index]; }
        }
    }

    public static class Geom
    {
        /// <summary>
        /// Sets the body moving from 'from' towards 'towards' at that speed.
        /// </summary>
        public static void launchObj(Rigidbody2D body, Vector3 from, Vector3 towards, float speed)
        {
            body.velocity = (towards - from).normalized * speed;
        }
    }

    public static class TransformExtension
    {
        /// <summary>
        /// Turns the transform about Z so that its right side faces the target.
        /// </summary>
        public static void LookAt2D(this Transform transform, Transform target)
        {
            Vector3 direction = target.position - transform.position;
            transform.rotation = Quaternion.Euler(0, 0, Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg);
        }
    }

    /// <summary>
    /// The game camera: Instance, its Camera and the pointer on screen.
    /// </summary>
    public class EDUCam : MonoBehaviour
    {
        public static EDUCam Instance { get; private set; }

        public Camera attachedCamera;

        public Vector3 mousePosition
        {
            get { return Input.mousePosition; }
        }

        void Awake()
        {
            Instance = this;
            attachedCamera = GetComponent<Camera>();
        }
    }
}
