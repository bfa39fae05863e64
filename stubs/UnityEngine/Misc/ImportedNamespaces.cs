// Stand-in for the Unity engine namespaces that src only imports (U2D, Playables, Assertions, Animations,
// Windows, SocialPlatforms.GameCenter): each holds one internal type so that the using directives resolve.
namespace UnityEngine.U2D { internal class _ { } }
namespace UnityEngine.Playables { internal class _ { } }
namespace UnityEngine.Assertions { internal class _ { } }
namespace UnityEngine.Animations { internal class _ { } }
namespace UnityEngine.Windows { internal class _ { } }
namespace UnityEngine.SocialPlatforms.GameCenter { internal class _ { } }
