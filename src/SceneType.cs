// Scene names: SceneManagerFentatra loads scene.ToString().
public enum SceneType {
	ClickGame
}
