// Stand-in for the Unity engine (Unity 4 API), not the engine: the built-in components and Social.
// Physics, rendering and sound are not rebuilt: a body keeps its velocity, a renderer its state, a
// sound is printed as one line. Only what the game's scripts call.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine {
    /// <summary>
    /// A force changes the velocity by force / mass over one physics step; nothing moves the body.
    /// </summary>
    public class Rigidbody2D : Component {
        public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }
        public float drag { get; set; }
        public float mass { get; set; } = 1f;
        public Vector2 centerOfMass { get; set; }

        public void AddForce(Vector2 force) { velocity += force * (Time.fixedDeltaTime / mass); }

        public void AddRelativeForce(Vector2 relativeForce) { AddForce(relativeForce); }
    }

    public class Collider2D : Behaviour { }
    public class BoxCollider2D : Collider2D { }
    public class CircleCollider2D : Collider2D { }
    public class PolygonCollider2D : Collider2D { }

    public class Collision2D {
        public Transform transform { get; set; }
    }

    public struct JointMotor2D {
        public float motorSpeed { get; set; }
    }

    public struct JointAngleLimits2D {
        public float min { get; set; }
        public float max { get; set; }
    }

    public class HingeJoint2D : Behaviour {
        public JointMotor2D motor { get; set; }
        public JointAngleLimits2D limits { get; set; }
    }

    public static class Physics2D {
        internal static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();

        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2) {
            ignored.Add((collider1, collider2));
            ignored.Add((collider2, collider1));
        }

        public static bool GetIgnoreCollision(Collider2D collider1, Collider2D collider2) => ignored.Contains((collider1, collider2));
    }

    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class Sprite : Object { }

    public class Renderer : Component {
        public bool enabled { get; set; } = true;
    }

    public class SpriteRenderer : Renderer {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = new Color(1f, 1f, 1f);
    }

    public class ParticleRenderer : Renderer { }

    public class TextMesh : Component {
        public string text { get; set; } = string.Empty;
    }

    public class GUITexture : Behaviour {
        public Texture texture { get; set; }
    }

    /// <summary>
    /// Remembers what was drawn this frame.
    /// </summary>
    public static class GUI {
        public static readonly List<(Rect position, Texture image)> drawn = new List<(Rect, Texture)>();

        public static void DrawTexture(Rect position, Texture image) { drawn.Add((position, image)); }
    }

    /// <summary>
    /// An orthographic camera: the view is 2 * orthographicSize high and aspect times that wide.
    /// </summary>
    public class Camera : Behaviour {
        public float orthographicSize { get; set; } = 5f;
        public float aspect => (float)Screen.width / Screen.height;
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public struct Plane {
        public float distance { get; set; }
    }

    public static class GeometryUtility {
        /// <summary>
        /// Left, right, bottom, top, near, far: the side planes lie half the view's width or height
        /// from the camera.
        /// </summary>
        public static Plane[] CalculateFrustumPlanes(Camera camera) {
            float halfHeight = camera.orthographicSize;
            float halfWidth = halfHeight * camera.aspect;
            return new[] {
                new Plane { distance = halfWidth }, new Plane { distance = halfWidth },
                new Plane { distance = halfHeight }, new Plane { distance = halfHeight }, new Plane(), new Plane()
            };
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Component {
        public void PlayOneShot(AudioClip clip) { Console.WriteLine("sound " + clip.name); }
    }

    /// <summary>
    /// Hands each call on to the active social platform.
    /// </summary>
    public static class Social {
        public static ISocialPlatform Active { get; set; }
        public static ILocalUser localUser => Active.localUser;

        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }

        public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
    }
}

namespace UnityEngine.SocialPlatforms {
    public interface ILocalUser {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowLeaderboardUI();
    }
}
