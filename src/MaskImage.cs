using UnityEngine.UI;

/// <summary>
/// The dimming image on the tutorial's "left" child. NewHelp sets only its color; drawing it is the
/// renderer's.
/// </summary>
public class MaskImage : Image {
}
