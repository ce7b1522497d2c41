/*
 * Base for optional per-scene environment effects, whose Update and Release throw unless a
 * subclass overrides them. CreateForScene returns a Scene16Environment only for SCENE_SUITE_23 and
 * null for any other suite, so callers must check for null.
 */
using System;

public class BaseEnvironment
{
    protected BasicCamera _mainCamera;

    public BaseEnvironment(BasicCamera mainCamera)
    {
        _mainCamera = mainCamera;
    }

    public virtual void Update()
    {
        throw new Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
    }

    public virtual void Release()
    {
        throw new Exception(MoleExceptions.ABSTRACT_FUNCTION_EXCEPTION);
    }

    static public BaseEnvironment CreateForScene(int iSceneSuiteID, BasicCamera mainCamera)
    {
        BaseEnvironment result = null;
        if (iSceneSuiteID == SceneData.SCENE_SUITE_23)
        {
            result = new Scene16Environment(mainCamera);
        }
        return result;
    }
}
