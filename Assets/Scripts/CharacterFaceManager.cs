/*
 * Keeps one face animation playing on a mesh, with a default face to fall back on. SwitchFace
 * looks a face up by id and takes over unless the current face is still playing with a higher
 * priority. UpdateFace runs each frame: it advances the current face and returns to the default
 * once any other face has finished.
 */
using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;


[Serializable]
public class CharacterFaceManager
{
    private BaseCharacterFace _currentFace;

    private List<BaseCharacterFace> _faceList;

    private int _defaultFaceID;

    private UnityEngine.Mesh _mesh;

    public CharacterFaceManager(List<BaseCharacterFace> faceList, int mDefaultFaceID, UnityEngine.Mesh targetMesh)
    {
        _faceList = faceList;
        _defaultFaceID = mDefaultFaceID;
        _mesh = targetMesh;
        // If several faces share an id, the last one in the list wins; no match throws.
        for (int i = 0; i < _faceList.Count; i++)
            if (_faceList[i].GetFaceID() == mDefaultFaceID)
                _currentFace = _faceList[i];
        if (RuntimeServices.EqualityOperator(_currentFace, (null)))
            throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        _currentFace.BindMesh(_mesh);
    }

    public virtual void SwitchFace(int faceID)
    {
        BaseCharacterFace targetFace = null;
        for (int i = 0; i < _faceList.Count; i++)
            if (_faceList[i].GetFaceID() == faceID)
                targetFace = _faceList[i];
        if (RuntimeServices.EqualityOperator(targetFace, (null)))
            throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
        // Equal priority lets the new face take over, and an idle face never blocks the switch.
        if (_currentFace.IsPlaying())
            if (_currentFace.GetPriority() > targetFace.GetPriority())
                return;
        _currentFace.Reset();
        _currentFace = targetFace;
        _currentFace.BindMesh(_mesh);
    }

    public virtual void UpdateFace()
    {
        // If the current face has finished and is the default, nothing happens; only
        // ResetToDefault restarts it.
        if (_currentFace.IsPlaying())
            _currentFace.Advance();
        else if (_currentFace.GetFaceID() != _defaultFaceID)
        {
            SwitchFace(_defaultFaceID);
            _currentFace.Advance();
        }
    }

    /// <summary>
    /// Unlike SwitchFace, this does no priority check and does not reset the outgoing face.
    /// </summary>
    public virtual void ResetToDefault()
    {
        // 运行默认动作
        for (int i = 0; i < _faceList.Count; i++)
            if (_faceList[i].GetFaceID() == _defaultFaceID)
                _currentFace = _faceList[i];
        _currentFace.BindMesh(_mesh);
    }

    public virtual void AddFace(BaseCharacterFace aFace) => _faceList.Add(aFace);

    public virtual void SetFace(int faceID) => SwitchFace(faceID);

    public virtual void Update() => UpdateFace();

    public virtual void Reset() => ResetToDefault();
}
