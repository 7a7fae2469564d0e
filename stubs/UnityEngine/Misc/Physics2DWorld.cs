// Part of the UnityEngine stand-in (Unity's 2D physics engine, plain): each frame it moves the awake
// Rigidbody2D bodies under gravity, pushes them out of solid colliders and out of each other (axis-
// aligned boxes, shortest way out, the velocity into the contact is dropped; out of a static collider
// a body goes back to the side it was on at the start of the step), lets still bodies sleep,
// and sends OnCollisionEnter2D and OnTriggerEnter2D/OnTriggerExit2D. No rotation (a body resting
// on static colliders alone with its centre beyond their edge slides off it instead), no friction,
// no bounce. A collider belongs to the Rigidbody2D on its object or nearest parent; one without is static.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Physics2DWorld
    {
        internal const float Gravity = -9.81f;

        /// <summary>Push-out passes per frame; more passes settle deep piles with less overlap left.</summary>
        private const int Iterations = 6;
        /// <summary>Boxes closer than this count as touching (contacts, support).</summary>
        private const float ContactSkin = 0.01f;
        /// <summary>A moving body that sinks deeper than this into a sleeping one wakes it.</summary>
        private const float WakeDepth = 0.02f;
        /// <summary>A body slower than this for TimeToSleep seconds falls asleep.</summary>
        private const float SleepSpeed = 0.01f;
        private const float TimeToSleep = 0.5f;
        /// <summary>How fast a body tipping off an edge moves sideways.</summary>
        private const float TipSpeed = 1f;

        private static HashSet<Pair> _contacts = new HashSet<Pair>();
        private static HashSet<Pair> _triggers = new HashSet<Pair>();

        private class Shape
        {
            public Collider2D Collider;
            public Rigidbody2D Body;
            public Vector2 Min;
            public Vector2 Max;
            /// <summary>The box at the start of the step, before gravity moved the body.</summary>
            public Vector2 StartMin;
            public Vector2 StartMax;
        }

        /// <summary>The ways out of a static collider: left, right, down, up.</summary>
        private static readonly Vector2[] Sides = { new Vector2(-1f, 0f), new Vector2(1f, 0f), new Vector2(0f, -1f), new Vector2(0f, 1f) };

        /// <summary>An unordered pair of colliders, compared by reference.</summary>
        private struct Pair : IEquatable<Pair>
        {
            public readonly Collider2D A;
            public readonly Collider2D B;

            public Pair(Collider2D a, Collider2D b)
            {
                A = a;
                B = b;
            }

            public bool Equals(Pair other)
            {
                return (ReferenceEquals(A, other.A) && ReferenceEquals(B, other.B)) || (ReferenceEquals(A, other.B) && ReferenceEquals(B, other.A));
            }

            public override bool Equals(object obj)
            {
                return obj is Pair && Equals((Pair)obj);
            }

            public override int GetHashCode()
            {
                return RuntimeHelpers.GetHashCode(A) ^ RuntimeHelpers.GetHashCode(B);
            }
        }

        /// <summary>Forgets the contacts and overlaps of the last frame (the host's reset).</summary>
        internal static void Reset()
        {
            _contacts = new HashSet<Pair>();
            _triggers = new HashSet<Pair>();
        }

        internal static void Step(float dt)
        {
            var bodies = Object.FindObjectsOfType<Rigidbody2D>();
            var startPosition = new Dictionary<Rigidbody2D, Vector3>(ReferenceEqualityComparer.Instance);
            foreach (var body in bodies)
            {
                startPosition[body] = body.transform.position;
                if (body._awake)
                {
                    body.SetVelocity(body.velocity + new Vector2(0f, Gravity * body.gravityScale * dt));
                    body.transform.position = body.transform.position + (Vector3)(body.velocity * dt);
                }
            }

            var shapes = new List<Shape>();
            var shapesOfBody = new Dictionary<Rigidbody2D, List<Shape>>(ReferenceEqualityComparer.Instance);
            var staticSolids = new List<Shape>();
            foreach (var collider in Object.FindObjectsOfType<Collider2D>())
            {
                if (!collider.enabled)
                    continue;
                var shape = new Shape { Collider = collider, Body = BodyOf(collider) };
                collider.GetWorldBox(out shape.Min, out shape.Max);
                var moved = shape.Body != null ? (Vector2)(shape.Body.transform.position - startPosition[shape.Body]) : Vector2.zero;
                shape.StartMin = shape.Min - moved;
                shape.StartMax = shape.Max - moved;
                shapes.Add(shape);
                if (shape.Body == null && !collider.isTrigger)
                    staticSolids.Add(shape);
                if (shape.Body != null)
                {
                    List<Shape> list;
                    if (!shapesOfBody.TryGetValue(shape.Body, out list))
                        shapesOfBody[shape.Body] = list = new List<Shape>();
                    list.Add(shape);
                }
            }

            var impactVelocity = new Dictionary<Rigidbody2D, Vector2>(ReferenceEqualityComparer.Instance);
            foreach (var body in bodies)
                impactVelocity[body] = body.velocity;

            for (var iteration = 0; iteration < Iterations; iteration++)
            {
                SortByLeftEdge(shapes);
                for (var i = 0; i < shapes.Count; i++)
                {
                    for (var j = i + 1; j < shapes.Count && shapes[j].Min.x < shapes[i].Max.x; j++)
                        Separate(shapes[i], shapes[j], shapesOfBody);
                }
            }

            // a body the pushes carried through a static collider goes back
            foreach (var shape in shapes)
            {
                if (shape.Body == null || !shape.Body._awake || shape.Collider.isTrigger)
                    continue;
                foreach (var solid in staticSolids)
                    PutBack(shape, solid, shapesOfBody);
            }

            foreach (var body in bodies)
            {
                if (!body._awake)
                    continue;
                if (body.velocity.magnitude < SleepSpeed)
                {
                    body._stillTime += dt;
                    if (body._stillTime >= TimeToSleep)
                        body.Sleep();
                }
                else
                {
                    body._stillTime = 0f;
                }
            }

            var contacts = new HashSet<Pair>();
            var triggers = new HashSet<Pair>();
            var supported = new HashSet<Rigidbody2D>(ReferenceEqualityComparer.Instance);
            // the x span of the static colliders each body rests on, and the bodies something beside holds on the left, right
            var restSpan = new Dictionary<Rigidbody2D, Vector2>(ReferenceEqualityComparer.Instance);
            var heldLeft = new HashSet<Rigidbody2D>(ReferenceEqualityComparer.Instance);
            var heldRight = new HashSet<Rigidbody2D>(ReferenceEqualityComparer.Instance);
            SortByLeftEdge(shapes);
            for (var i = 0; i < shapes.Count; i++)
            {
                for (var j = i + 1; j < shapes.Count && shapes[j].Min.x <= shapes[i].Max.x + ContactSkin; j++)
                {
                    var a = shapes[i];
                    var b = shapes[j];
                    if ((a.Body == null && b.Body == null) || (a.Body != null && ReferenceEquals(a.Body, b.Body)))
                        continue;
                    if (a.Collider.isTrigger || b.Collider.isTrigger)
                    {
                        if (Overlap(a, b, 0f))
                            triggers.Add(new Pair(a.Collider, b.Collider));
                        continue;
                    }
                    if (!Overlap(a, b, ContactSkin))
                        continue;
                    contacts.Add(new Pair(a.Collider, b.Collider));
                    var overlapX = Math.Min(a.Max.x, b.Max.x) - Math.Max(a.Min.x, b.Min.x);
                    var overlapY = Math.Min(a.Max.y, b.Max.y) - Math.Max(a.Min.y, b.Min.y);
                    if (overlapX > 0f && overlapY <= overlapX)
                    {
                        // one rests on the other: the lower one holds the upper one up
                        var upper = a.Min.y + a.Max.y > b.Min.y + b.Max.y ? a : b;
                        var lower = ReferenceEquals(upper, a) ? b : a;
                        Vector2 span;
                        if (upper.Body != null && lower.Body != null)
                            supported.Add(upper.Body);
                        else if (upper.Body != null)
                            restSpan[upper.Body] = restSpan.TryGetValue(upper.Body, out span)
                                ? new Vector2(Math.Min(span.x, lower.Min.x), Math.Max(span.y, lower.Max.x))
                                : new Vector2(lower.Min.x, lower.Max.x);
                    }
                    else
                    {
                        var left = a.Min.x + a.Max.x < b.Min.x + b.Max.x ? a : b;
                        var right = ReferenceEquals(left, a) ? b : a;
                        if (left.Body != null)
                            heldRight.Add(left.Body);
                        if (right.Body != null)
                            heldLeft.Add(right.Body);
                    }
                }
            }

            // a body resting on static colliders alone, its centre beyond them and nothing beside it on
            // that side, tips off that edge
            foreach (var rest in restSpan)
            {
                var body = rest.Key;
                var centre = 0f;
                foreach (var shape in shapesOfBody[body])
                    centre += (shape.Min.x + shape.Max.x) / 2 / shapesOfBody[body].Count;
                var side = centre < rest.Value.x ? -1f : (centre > rest.Value.y ? 1f : 0f);
                if (side == 0f || supported.Contains(body) || (side < 0f ? heldLeft : heldRight).Contains(body))
                    supported.Add(body);
                else if (body._awake)
                    Move(body, new Vector2(side * TipSpeed * dt, 0f), new Vector2(side, 0f), shapesOfBody);
            }

            foreach (var body in bodies)
            {
                if (!body._awake && body.gravityScale != 0f && !supported.Contains(body))
                    body.WakeUp();
            }

            var newContacts = new List<Pair>();
            foreach (var pair in contacts)
            {
                if (!_contacts.Contains(pair))
                    newContacts.Add(pair);
            }
            var enteredTriggers = new List<Pair>();
            foreach (var pair in triggers)
            {
                if (!_triggers.Contains(pair))
                    enteredTriggers.Add(pair);
            }
            var exitedTriggers = new List<Pair>();
            foreach (var pair in _triggers)
            {
                if (!triggers.Contains(pair))
                    exitedTriggers.Add(pair);
            }
            _contacts = contacts;
            _triggers = triggers;

            foreach (var pair in newContacts)
            {
                var velocityA = VelocityOf(pair.A, impactVelocity);
                var velocityB = VelocityOf(pair.B, impactVelocity);
                Send(pair.A, "OnCollisionEnter2D", new Collision2D(pair.B, velocityA - velocityB));
                Send(pair.B, "OnCollisionEnter2D", new Collision2D(pair.A, velocityB - velocityA));
            }
            foreach (var pair in enteredTriggers)
            {
                Send(pair.A, "OnTriggerEnter2D", pair.B);
                Send(pair.B, "OnTriggerEnter2D", pair.A);
            }
            foreach (var pair in exitedTriggers)
            {
                Send(pair.A, "OnTriggerExit2D", pair.B);
                Send(pair.B, "OnTriggerExit2D", pair.A);
            }
        }

        /// <summary>
        /// Pushes two overlapping solid shapes apart along the axis of least overlap. Only awake bodies
        /// move: two awake bodies share the push by mass, an awake body against a sleeping body takes all
        /// of it (and wakes the sleeper when it sinks in deep); out of a static collider see PutBack.
        /// </summary>
        private static void Separate(Shape a, Shape b, Dictionary<Rigidbody2D, List<Shape>> shapesOfBody)
        {
            if (a.Collider.isTrigger || b.Collider.isTrigger || (a.Body != null && ReferenceEquals(a.Body, b.Body)))
                return;
            var moveA = a.Body != null && a.Body._awake;
            var moveB = b.Body != null && b.Body._awake;
            if (!moveA && !moveB)
                return;
            if (a.Body == null || b.Body == null)
            {
                PutBack(moveA ? a : b, moveA ? b : a, shapesOfBody);
                return;
            }

            var overlapX = Math.Min(a.Max.x, b.Max.x) - Math.Max(a.Min.x, b.Min.x);
            var overlapY = Math.Min(a.Max.y, b.Max.y) - Math.Max(a.Min.y, b.Min.y);
            if (overlapX <= 0f || overlapY <= 0f)
                return;

            var depth = Math.Min(overlapX, overlapY);
            if (depth > WakeDepth)
            {
                if (moveA && b.Body != null && !moveB)
                {
                    b.Body.WakeUp();
                    moveB = true;
                }
                else if (moveB && a.Body != null && !moveA)
                {
                    a.Body.WakeUp();
                    moveA = true;
                }
            }

            // normal: the direction that takes a away from b
            Vector2 normal;
            if (overlapX < overlapY)
                normal = new Vector2(a.Min.x + a.Max.x < b.Min.x + b.Max.x ? -1f : 1f, 0f);
            else
                normal = new Vector2(0f, a.Min.y + a.Max.y < b.Min.y + b.Max.y ? -1f : 1f);

            var shareA = moveA && moveB ? b.Body.mass / (a.Body.mass + b.Body.mass) : (moveA ? 1f : 0f);
            if (moveA)
                Move(a.Body, normal * (depth * shareA), normal, shapesOfBody);
            if (moveB)
                Move(b.Body, -normal * (depth * (1f - shareA)), -normal, shapesOfBody);
        }

        /// <summary>
        /// Moves a body's shape out of a static collider to the side it was on at the start of the step
        /// (the nearest of them now if it was clear on two), or, if it was in the collider already then,
        /// to the side it was nearest. Does nothing while the shape is on that side.
        /// </summary>
        private static void PutBack(Shape shape, Shape solid, Dictionary<Rigidbody2D, List<Shape>> shapesOfBody)
        {
            var push = Pushes(shape.Min, shape.Max, solid);
            var startPush = Pushes(shape.StartMin, shape.StartMax, solid);
            var leastStartPush = Math.Min(Math.Min(startPush[0], startPush[1]), Math.Min(startPush[2], startPush[3]));
            var side = -1;
            for (var i = 0; i < Sides.Length; i++)
            {
                var wasThere = leastStartPush <= 0f ? startPush[i] <= 0f : startPush[i] == leastStartPush;
                if (wasThere && (side < 0 || push[i] < push[side]))
                    side = i;
            }
            if (push[side] > 0f)
                Move(shape.Body, Sides[side] * push[side], Sides[side], shapesOfBody);
        }

        /// <summary>How far a box must move to each side (as Sides) to clear the solid; zero or less where it is clear.</summary>
        private static float[] Pushes(Vector2 min, Vector2 max, Shape solid)
        {
            return new[] { max.x - solid.Min.x, solid.Max.x - min.x, max.y - solid.Min.y, solid.Max.y - min.y };
        }

        /// <summary>Moves the body and its shapes, and drops its velocity against the push direction.</summary>
        private static void Move(Rigidbody2D body, Vector2 delta, Vector2 pushDirection, Dictionary<Rigidbody2D, List<Shape>> shapesOfBody)
        {
            body.transform.position = body.transform.position + (Vector3)delta;
            foreach (var shape in shapesOfBody[body])
            {
                shape.Min += delta;
                shape.Max += delta;
            }
            var velocity = body.velocity;
            if (pushDirection.x != 0f && velocity.x * pushDirection.x < 0f)
                velocity.x = 0f;
            if (pushDirection.y != 0f && velocity.y * pushDirection.y < 0f)
                velocity.y = 0f;
            body.SetVelocity(velocity);
        }

        private static bool Overlap(Shape a, Shape b, float skin)
        {
            return Math.Min(a.Max.x, b.Max.x) - Math.Max(a.Min.x, b.Min.x) > -skin
                && Math.Min(a.Max.y, b.Max.y) - Math.Max(a.Min.y, b.Min.y) > -skin;
        }

        private static void SortByLeftEdge(List<Shape> shapes)
        {
            shapes.Sort((x, y) => x.Min.x.CompareTo(y.Min.x));
        }

        /// <summary>The Rigidbody2D on the collider's object or its nearest parent; null for a static collider.</summary>
        private static Rigidbody2D BodyOf(Collider2D collider)
        {
            for (var t = collider.transform; t != null; t = t.parent)
            {
                var body = t.gameObject.GetComponent<Rigidbody2D>();
                if (body != null)
                    return body;
            }
            return null;
        }

        private static Vector2 VelocityOf(Collider2D collider, Dictionary<Rigidbody2D, Vector2> impactVelocity)
        {
            var body = BodyOf(collider);
            Vector2 velocity;
            return body != null && impactVelocity.TryGetValue(body, out velocity) ? velocity : Vector2.zero;
        }

        /// <summary>Sends the message to the collider's object and, if the body sits on a parent, to the body's object too.</summary>
        private static void Send(Collider2D collider, string message, object arg)
        {
            if (collider == null || !collider.gameObject.activeInHierarchy)
                return;
            collider.gameObject.Broadcast(message, arg);
            var body = BodyOf(collider);
            if (body != null && !ReferenceEquals(body.gameObject, collider.gameObject))
                body.gameObject.Broadcast(message, arg);
        }
    }
}
