// Stand-in for Unity's Camera: an orthographic view centred on its transform (rotation not taken
// into account: a 2D game's camera), the size of the screen, holding the command buffers added to it.
using System.Collections.Generic;
using UnityEngine.Rendering;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5f;
        List<KeyValuePair<CameraEvent, CommandBuffer>> buffers = new List<KeyValuePair<CameraEvent, CommandBuffer>>();

        // The first enabled camera on an active object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType<Camera>())
                    if (c.enabled && c.CompareTag("MainCamera")) return c;
                return null;
            }
        }
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;
        public float aspect => (float)pixelWidth / pixelHeight;

        // Pixels from the bottom left; z is the distance in front of the camera.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 cam = transform.position;
            return new Vector3(((position.x - cam.x) / (orthographicSize * aspect) * 0.5f + 0.5f) * pixelWidth,
                ((position.y - cam.y) / orthographicSize * 0.5f + 0.5f) * pixelHeight, position.z - cam.z);
        }
        // A ray from the camera's plane through that screen point, looking along +z.
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 cam = transform.position;
            return new Ray(new Vector3(cam.x + (position.x / pixelWidth - 0.5f) * 2f * orthographicSize * aspect,
                cam.y + (position.y / pixelHeight - 0.5f) * 2f * orthographicSize, cam.z), new Vector3(0, 0, 1));
        }

        public void AddCommandBuffer(CameraEvent evt, CommandBuffer buffer) => buffers.Add(new KeyValuePair<CameraEvent, CommandBuffer>(evt, buffer));
        public void RemoveCommandBuffer(CameraEvent evt, CommandBuffer buffer) => buffers.RemoveAll(b => b.Key == evt && b.Value == buffer);
        public void RemoveAllCommandBuffers() => buffers.Clear();
        public int commandBufferCount => buffers.Count;
        // The buffers added at that event, in the order added.
        public CommandBuffer[] GetCommandBuffers(CameraEvent evt) => buffers.FindAll(b => b.Key == evt).ConvertAll(b => b.Value).ToArray();
    }
}
