/*
 * Declares an empty public class with no fields or methods.
 */
using LitJson;
using UnityEngine;

public class FileUtil {

}
