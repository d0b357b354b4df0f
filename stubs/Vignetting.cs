// Stand-in for the Vignetting image effect of Unity's Standard Assets (a camera post effect). The
// game only turns it on and off through Behaviour.enabled; nothing is drawn.
public class Vignetting : UnityEngine.Behaviour {}
