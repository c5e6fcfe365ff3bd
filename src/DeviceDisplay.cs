/*
 * Unity component whose static scaleFactor always returns 1, needing no instance.
 */
using UnityEngine;

public class DeviceDisplay : MonoBehaviour {
  public static int scaleFactor {
    get {
      return 1;
    }
  }
}
