/*
 * Plays a timed face animation on a mesh by rewriting one four-vertex block of its UVs. BindMesh
 * starts the clock at zero. Each Advance adds the frame time and swaps in the next UV frame once
 * that frame's start time is reached. The face goes idle, marked by a played time of -1, when the
 * total time runs out or Reset is called.
 */
using System;
using UnityEngine;


[Serializable]
public class BaseCharacterFace
{
    protected int _faceID;

    protected int _facePriority;

    protected float _totalTime;

    [NonSerialized]
    protected static float NotPlayingTime = -1f;

    [NonSerialized]
    protected static int NoSequenceID = -1;

    protected float _playedTime;

    protected Vector2[] _uvList;

    protected int _uvID;

    protected float[] _sequenceTime;

    protected int[] _sequenceID;

    protected int _currentSequenceID;

    protected Mesh _mesh;

    public BaseCharacterFace(int faceID, int facePriority, float totalTime, Vector2[] uvList, int uvID, float[] sequenceTime, int[] sequenceID)
    {
        _faceID = faceID;
        _facePriority = facePriority;
        _totalTime = totalTime;
        _playedTime = NotPlayingTime;
        // The UV table is copied, while both sequence arrays are shared by reference.
        _uvList = new Vector2[uvList.Length];
        for (int i = 0; i < _uvList.Length; i++)
            _uvList[i] = uvList[i];
        _uvID = uvID;
        _sequenceTime = sequenceTime;
        _sequenceID = sequenceID;
        _currentSequenceID = NoSequenceID;
    }

    public virtual bool IsPlaying() => _playedTime >= (0);

    public virtual void BindMesh(Mesh targetMesh)
    {
        _mesh = targetMesh;
        _playedTime = (0);
        _currentSequenceID = NoSequenceID;
    }

    public virtual void Advance()
    {
        if (_playedTime >= (0))
        {
            if (!(_playedTime < _totalTime))
                Reset();
            else
            {
                if (_currentSequenceID < _sequenceID.Length - 1)
                {
                    // At most one step happens per call. Example: times {0, 0.2} and ids {0, 1}
                    // show uvList[0..3] on the first call and uvList[4..7] once 0.2 seconds have
                    // passed.
                    if (_playedTime >= _sequenceTime[_currentSequenceID + 1])
                    {
                        _currentSequenceID++;
                        // Mesh.uv returns a copy, so the edited array has to be assigned back to
                        // the mesh.
                        Vector2[] uv = _mesh.uv;
                        for (int i = 0; i < 4; i++)
                            uv[(_uvID * 4) + i] = _uvList[(_sequenceID[_currentSequenceID] * 4) + i];
                        _mesh.uv = uv;
                    }
                }

                _playedTime += Time.deltaTime;
            }
        }
        else
            Reset();
    }

    public virtual void Reset()
    {
        _playedTime = NotPlayingTime;
        _currentSequenceID = NoSequenceID;
    }

    public virtual int GetFaceID() => _faceID;

    public virtual int GetPriority() => _facePriority;
}
