/*
 * Keeps one persistent instance that moves through a SceneFlow graph and loads the scene of each
 * node it reaches. Each public transition sets flowChangeStarted and locks UI input before
 * starting its coroutine, and while the flag is set any further transition call is ignored.
 * LoadSceneRoutine clears the flag as soon as the asynchronous load has been requested. Paths that
 * load nothing clear the flag and unlock input themselves.
 */
using UnityEngine;
using System.Collections;

public class GameUIFlow : MonoBehaviour
{
    public SceneFlow uiFlow = null;
    
    public static GameUIFlow Instance;
    
    public bool flowChangeStarted = false;
    
    public void Awake()
    {
        if( Instance != null && this != Instance ) 
        {
            // Only this duplicate component is destroyed, not its GameObject, so the first
            // instance stays the one that persists across scene loads.
            Destroy( this );
            return;
        }
        
        Instance = this;
        DontDestroyOnLoad( gameObject );
    }
    
    public void Start()
    {
        InitUIFlow();
    }
    
    public void InitUIFlow()
    {
        //do nothing
    }
         
    public virtual void LoadCleanupScene() {
        Application.LoadLevel("UI - Cleanup");
    }
    
    public virtual void AdvanceAndLoadScene(int childSceneIdx)
    {
        if (!flowChangeStarted)
        {
            flowChangeStarted = true;
            LockInput();
            
            StartCoroutine(AdvanceAndLoadSceneRoutine(childSceneIdx));
        }
    }
    
    public virtual void RetreatAndLoadScene()
    {
        if (!flowChangeStarted)
        {
            flowChangeStarted = true;
            LockInput();

            StartCoroutine(RetreatAndLoadSceneRoutine());
        }
    }
    
    public virtual void JumpToAndLoadScene(string sceneName)
    {
        if (!flowChangeStarted)
        {
            flowChangeStarted = true;
            LockInput();
            
            StartCoroutine(JumpToAndLoadSceneRoutine(sceneName));
        }
    }
    
    public virtual IEnumerator AdvanceAndLoadSceneRoutine(int childSceneIdx)
    {
        // A null node means there is no child at childSceneIdx, so the flow position is left
        // unchanged.
        SceneFlow.Node node = uiFlow.Advance(childSceneIdx);
        if (node != null)
        {
            if (node.sceneName != null && node.sceneName.Length > 0)
            {
                yield return StartCoroutine(LoadSceneRoutine(node.sceneName));
            }
            else // empty scene, retreat
            {
                // Steps back out of the node that has no scene, so the flow position still matches
                // the scene on screen.
                uiFlow.Retreat();
                flowChangeStarted = false;
                UnlockInput();
            }
        }
        else // no such child, stay
        {
            flowChangeStarted = false;
            UnlockInput();
        }
    }

    public virtual IEnumerator RetreatAndLoadSceneRoutine()
    {
        // step back and load new scene
        uiFlow.Retreat();
        
        // No empty-name check is made here, so the scene named by the node reached after Retreat
        // is loaded as is.
        yield return StartCoroutine(LoadSceneRoutine(uiFlow.CurrentNode.sceneName));
    }
    
    public virtual IEnumerator JumpToAndLoadSceneRoutine(string nodeName)
    {
        if (uiFlow != null)
        {
            uiFlow.JumpTo(nodeName);
            
            SceneFlow.Node node = uiFlow.CurrentNode;
            if (node.sceneName != null && node.sceneName.Length > 0)
            {
                yield return StartCoroutine(LoadSceneRoutine(node.sceneName));
            }
            else // redirect to empty scene, retreat to main menu
            {
                // The jump is kept in uiFlow even when the fallback scene is loaded.
                yield return StartCoroutine(LoadSceneRoutine("UI - Main"));
            }
        }
        else
        {
            // With no flow graph, nodeName is used directly as the scene name.
            yield return StartCoroutine(LoadSceneRoutine(nodeName));
        }
    }
    
    public virtual IEnumerator LoadSceneRoutine(string name)
    {
        Application.LoadLevelAsync(name);
        
        // done
        flowChangeStarted = false;
        yield break;
    }
    
    public void LockInput()
    {
        if (UIManager.instance != null)
        {
            // Checking blockInput first means the lock is only called when input is not already
            // blocked, and UnlockInput mirrors this.
            if (UIManager.instance.blockInput == false)
            {
                UIManager.instance.LockInput();
            }
        }
    }
    
    public void UnlockInput()
    {
        if (UIManager.instance != null)
        {
            if (UIManager.instance.blockInput)
            {
                UIManager.instance.UnlockInput();
            }
        }
    }
}
