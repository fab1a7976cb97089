// The base of the tests: each starts from an empty engine stand-in, Photon server and plugin
// records, and the scripts must not throw into the engine.
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class EngineTest : System.IDisposable
{
	protected EngineTest()
	{
		EngineHost.Reset();
		PhotonServer.Reset();
	}

	public virtual void Dispose()
	{
		Assert.Empty(EngineHost.exceptions);
		EngineHost.Reset();
	}

	/// <summary>A scene object with the component, under the parent when one is given.</summary>
	protected static T Add<T>(string name, GameObject parent = null) where T : Component
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		return go.AddComponent<T>();
	}
}
