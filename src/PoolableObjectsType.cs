/// <summary>
/// The kinds of objects ObjectPool keeps; each PooledObject prefab carries one of them.
/// </summary>
public enum PoolableObjectsType
{
	CubeFruitFalling,
	CubeFruitFallingFalse,
	SmallExplosionIceFruits
}
