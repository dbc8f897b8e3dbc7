// A stand-in for Unity's 2D physics: bodies, box colliders centred on their objects, gravity,
// pushing and trigger messages. No rotation, no collision response beyond pushing.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Impulse
    }

    public class Collision2D
    {
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Rigidbody2D : Component
    {
        private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        private Vector2? target;
        public float gravityScale = 1;
        internal float mass = 1;
        internal Vector2 velocity;

        public Vector2 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public void MovePosition(Vector2 position)
        {
            target = position;
        }

        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            velocity += force * (1 / mass);
        }

        // One physics step: move the bodies, push what a solid box moves into, then send the
        // trigger overlaps that began or ended.
        internal static void Simulate()
        {
            float step = Time.fixedDeltaTime;
            Rigidbody2D[] bodies = FindObjectsOfType<Rigidbody2D>();
            foreach (Rigidbody2D body in bodies)
            {
                body.velocity += new Vector2(0, -9.81f) * body.gravityScale * step;
                Vector2 from = body.position;
                Vector2 move = (body.target ?? from) + body.velocity * step - from;
                body.target = null;
                body.position = from + move;
                BoxCollider2D box = body.GetComponent<BoxCollider2D>();
                if (!Solid(box) || move == Vector2.zero) continue;
                foreach (Rigidbody2D other in bodies)
                {
                    BoxCollider2D otherBox = other.GetComponent<BoxCollider2D>();
                    if (other != body && Solid(otherBox) && Overlaps(box, otherBox, Vector2.zero) && !Overlaps(box, otherBox, Vector2.zero - move))
                    {
                        other.position += move;
                    }
                }
            }

            // Any two enabled boxes, one of them a trigger, get trigger messages here even with no
            // Rigidbody2D on either; Unity needs a body on at least one of them.
            List<BoxCollider2D> boxes = new List<BoxCollider2D>(FindObjectsOfType<BoxCollider2D>()).FindAll(b => b.enabled);
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    if ((boxes[i].isTrigger || boxes[j].isTrigger) && Overlaps(boxes[i], boxes[j], Vector2.zero)) now.Add((boxes[i], boxes[j]));
                }
            }
            HashSet<(Collider2D, Collider2D)> before = touching;
            touching = now;
            foreach ((Collider2D, Collider2D) pair in now)
            {
                if (!before.Contains(pair)) Touch("OnTriggerEnter2D", pair);
            }
            foreach ((Collider2D, Collider2D) pair in before)
            {
                if (!now.Contains(pair)) Touch("OnTriggerExit2D", pair);
            }
        }

        private static bool Solid(BoxCollider2D box)
        {
            return box != null && box.enabled && !box.isTrigger;
        }

        /// <summary>
        /// Sizes are not scaled by the transform's localScale, as Unity's would be.
        /// </summary>
        private static bool Overlaps(BoxCollider2D a, BoxCollider2D b, Vector2 shift)
        {
            Vector2 distance = (Vector2)a.transform.position + shift - (Vector2)b.transform.position;
            return Mathf.Abs(distance.x) < (a.size.x + b.size.x) / 2 && Mathf.Abs(distance.y) < (a.size.y + b.size.y) / 2;
        }

        private static void Touch(string message, (Collider2D a, Collider2D b) pair)
        {
            if (pair.a.gameObject.activeInHierarchy) pair.a.gameObject.SendMessage(message, pair.b);
            if (pair.b.gameObject.activeInHierarchy) pair.b.gameObject.SendMessage(message, pair.a);
        }
    }

    public class SpriteRenderer : Component
    {
        public bool enabled = true;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetFloat(string name, float value)
        {
            floats[name] = value;
        }

        public float GetFloat(string name)
        {
            return floats.TryGetValue(name, out float value) ? value : 0;
        }
    }
}
