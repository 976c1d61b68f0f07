using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;

namespace Lighting2D
{
}
