using UnityEngine;

/// <summary>
/// path carries the Game/Resources/ prefix; resourcePath names the same asset without that prefix.
/// </summary>
public class AllPath {

	
	/// <summary>
	/// 战斗配置
	/// </summary>
	public const string path = "Game/Resources/LevelData/LevelData";
    /// <summary>
    /// 战斗路径
    /// </summary>
    public const string resourcePath = "LevelData/LevelData";

    /// <summary>
    /// 模型配置
    /// </summary>
    public const string enemyPath = "Prefab/Model/";

    /// <summary>
    /// 模型配置
    /// </summary>
    public const string levelModle = "Prefab/LevelScene/Level";

}
