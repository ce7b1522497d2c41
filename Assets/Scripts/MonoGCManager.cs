/*
 * Clears the current scene's objects and then loads the next scene. Awake stores the target scene
 * name before Start runs. Start returns a hand-written iterator whose first step destroys every
 * GameObject found by Resources.FindObjectsOfTypeAll, except those named GCManager, forces a
 * garbage collection and yields an asset unload. Its second step runs once that unload operation
 * is done and loads the stored scene.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang;
using Boo.Lang.Runtime;
using System.Collections.Generic;

[System.Serializable]
public class MonoGCManager : MonoBehaviour {
	
	private string _nextScene;
	
	public MonoGCManager() {
	  
	}

	public virtual void Awake() {
	   _nextScene=SceneGeneralLogic.GetNextScene();
	}

	public virtual IEnumerator Start() {
		return new CleanupRoutine(this).GetEnumerator();
	}
	
	public virtual void Update() {
	}

	[System.Serializable]
	internal sealed class CleanupRoutine : GenericGenerator<AsyncOperation> {
	    internal MonoGCManager manager;
		public CleanupRoutine(MonoGCManager manager) {
		  this.manager = manager;
		}

		public override System.Collections.Generic.IEnumerator<UnityEngine.AsyncOperation> GetEnumerator() {
			return new CleanupEnumerator(manager);
		}
		
		[System.Serializable]
		internal sealed class CleanupEnumerator : GenericGeneratorEnumerator<AsyncOperation> , System.Collections.IEnumerator {
			internal object[] objects;
			internal int index;
			internal MonoGCManager Owner;
			public CleanupEnumerator(MonoGCManager owner) {
			  this.Owner = owner;
			}

			public override bool MoveNext() {
				// _state is the step to run next. The default branch is the first call, 2 resumes
				// after the yielded unload, and 1 is a finished iterator that yields nothing more.
				switch (_state) {
				 case 1: {
				   return false;
				 }

				 case 2: {
				   Application.LoadLevel(Owner._nextScene);
				   return false;
				 }

				 default: {
				   objects = Resources.FindObjectsOfTypeAll(typeof(GameObject));
				   SuperDebug.Log(0, RuntimeServices.op_Addition(objects.Length, string.Empty));
				   index=0;
				   while ( index< objects.Length ){
				      // Objects are matched by name only, so every GameObject named GCManager
				      // survives. The cast works because the search above was restricted to
				      // GameObject.
				      if((objects[index] as GameObject).name!="GCManager"){
				          SuperDebug.Log(0, RuntimeServices.op_Addition(RuntimeServices.op_Addition(objects[index], "::::"), (objects[index] as GameObject).name));
				   Object.Destroy(objects[index] as GameObject);
				      }
				   		index++;
				   }
				   System.GC.Collect();
				   return Yield(2, Resources.UnloadUnusedAssets());
				 }

				}
			}

		}
	}
}
