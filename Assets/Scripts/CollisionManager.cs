/*
 * Static queries and movement helpers for the level's units on the x/z plane. Every query starts
 * from GetNearbyEntitiesExcluding, which reads the NPC, player, sub-player, static-object and
 * dynamic-object lists from MonoBasicLevel.levelManager and keeps the living units whose class
 * matches. The other methods narrow that list by a radius test, a strip along a line, a ring
 * sector or an axis-aligned box. MoveNpcTowards and MoveNpcWithSeparation turn a destination plus
 * repulsion from nearby NPCs into a velocity and write position, velocity and facing back to the
 * NPC; MoveNpcTowards also bends that velocity through AdjustForCollisions. Nothing is cached, so
 * the level manager must be set up before any call.
 */
using UnityEngine;
using System.Collections.Generic;
using Combat;

[System.Serializable]
public class CollisionManager
{
    /// <summary>
    /// Codes for the checkType parameter. IsBlockedBy compares checkType with them to pick the
    /// radius a distance must not exceed; AllCheck accepts any non-null pair, and a code matching
    /// none of them leaves the limit at 0.
    /// </summary>
    public static int WidthCheck = 1;
    public static int HeightCheck = 2;
    public static int FrontCheck = 3;
    public static int RearCheck = 4;
    public static int ReachCheck = 5;
    public static int AllCheck = 6;

    /// <summary>
    /// Despite the name, no distance filter is applied: every living unit of the listed classes in
    /// the level is returned.
    /// </summary>
    public static List<IAttackerUnit> GetNearbyEntities(int[] classes)
    {
        return GetNearbyEntitiesExcluding(classes, new int[0]);
    }

    /// <summary>
    /// Builds a new list in a fixed order: NPCs, players, sub-players, static objects, then dynamic
    /// objects. The nearest-pick queries keep the earlier unit on a tie, so this order settles
    /// ties. A unit whose class is in both arrays is left out.
    /// </summary>
    public static List<IAttackerUnit> GetNearbyEntitiesExcluding(int[] classes, int[] excluded)
    {
        List<BaseNPC> npcs = MonoBasicLevel.levelManager.GetNpcManager().GetList();
        List<BasicPlayer> players = MonoBasicLevel.levelManager.GetPlayerManager().GetList();
        List<BasicPlayer> subPlayers = MonoBasicLevel.levelManager.GetPlayerManager().GetSubList();
        List<BaseStaticObject> staticObjects = MonoBasicLevel.levelManager.GetStaticObjectManager().GetAllObjects();
        List<BaseDynamicObject> dynamicObjects = MonoBasicLevel.levelManager.GetDynamicObjectManager().GetDynamicObjects();
        List<IAttackerUnit> result = new List<IAttackerUnit>();

        foreach (BaseNPC npc in npcs) {
            // Only units whose IsAlive() returns true and whose class is in classes and not in
            // excluded are collected. Every query below filters on the same call again.
            if (npc.IsAlive()) if (EntityClassifier.IsOfClass(npc.GetClass(), classes)) if (!EntityClassifier.IsOfClass(npc.GetClass(), excluded)) {
                result.Add(npc as IAttackerUnit);
            }
        }

        foreach (BasicPlayer player in players) {
            if (player.IsAlive()) if (EntityClassifier.IsOfClass(player.GetClass(), classes)) if (!EntityClassifier.IsOfClass(player.GetClass(), excluded)) {
                result.Add(player as IAttackerUnit);
            }
        }

        foreach (BasicPlayer subPlayer in subPlayers) {
            if (subPlayer.IsAlive()) if (EntityClassifier.IsOfClass(subPlayer.GetClass(), classes)) if (!EntityClassifier.IsOfClass(subPlayer.GetClass(), excluded)) {
                result.Add(subPlayer as IAttackerUnit);
            }
        }

        foreach (BaseStaticObject staticObject in staticObjects) {
            if (staticObject.IsAlive()) if (EntityClassifier.IsOfClass(staticObject.GetClass(), classes)) if (!EntityClassifier.IsOfClass(staticObject.GetClass(), excluded)) {
                result.Add(staticObject as IAttackerUnit);
            }
        }

        foreach (BaseDynamicObject dynamicObject in dynamicObjects) {
            if (dynamicObject.IsAlive()) if (EntityClassifier.IsOfClass(dynamicObject.GetClass(), classes)) if (!EntityClassifier.IsOfClass(dynamicObject.GetClass(), excluded)) {
                result.Add(dynamicObject as IAttackerUnit);
            }
        }
        return result;
    }

    /// <summary>
    /// Returns the nearest living unit of the given classes whose touch radius reaches point (x,
    /// z), or null when none does.
    /// </summary>
    public static IAttackerUnit FindFirstCollision(float x, float z, int[] classes)
    {
        // A zero-width probe at the point. WidthCheck then compares distance with the target's
        // touch radius.
        BlankCollision probe = new BlankCollision(x, z, 0);
        return FindFirstHit(probe, classes, WidthCheck);
    }

    public static IAttackerUnit FindFirstHit(IAttackerUnit unit, int[] classes, int checkType)
    {
        return FindFirstBlocker(unit, classes, new int[0], checkType);
    }

    /// <summary>
    /// With ReachCheck the limit is the probe's own GetReach(), one value for every candidate,
    /// rather than a per-target radius.
    /// </summary>
    public static List<IAttackerUnit> GatherBlockingEntities(float x, float z, int[] classes, float reach)
    {
        BlankCollision probe = new BlankCollision(x, z, reach);
        return GetBlockersAlong(probe, classes, ReachCheck);
    }

    public static List<IAttackerUnit> GetBlockersAlong(IAttackerUnit unit, int[] classes, int checkType)
    {
        return GetBlockers(unit, classes, new int[0], checkType);
    }

    /// <summary>
    /// Element 0 of GetBlockers is the nearest blocking unit, the first found among equal
    /// distances; null when nothing blocks.
    /// </summary>
    public static IAttackerUnit FindFirstBlocker(IAttackerUnit unit, int[] classes, int[] excluded, int checkType)
    {
        List<IAttackerUnit> blockers = GetBlockers(unit, classes, excluded, checkType);
        return blockers.Count > 0 ? blockers[0] : null;
    }

    /// <summary>
    /// Keeps only candidates that IsBlockedBy accepts and moves each strictly nearer one to the
    /// front, so element 0 is the nearest while the rest stay unsorted. Example with blocked
    /// distances 5, 3, 7, 3 in scan order: [5], [3,5], [3,5,7], and the second 3 is not nearer, so
    /// it is appended: [3,5,7,3]. A null unit yields an empty list.
    /// </summary>
    public static List<IAttackerUnit> GetBlockers(IAttackerUnit unit, int[] classes, int[] excluded, int checkType)
    {
        if (null == unit) return new List<IAttackerUnit>();
        float nearest = 9999999;
        List<IAttackerUnit> result = new List<IAttackerUnit>();
        List<IAttackerUnit> candidates = GetNearbyEntitiesExcluding(classes, excluded);
        foreach (IAttackerUnit candidate in candidates) {
            if (!candidate.IsAlive()) continue;
            float distance = DistanceBetween(unit, candidate);
            // The else belongs to the inner if, so a non-blocking candidate is dropped and only a
            // blocking one that is not nearer than the front is appended.
            if (IsBlockedBy(unit, candidate, checkType, distance)) if (!(distance >= nearest)) {
                result.Insert(0, candidate);
                nearest = distance;
            } else {
                result.Add(candidate);
            }
        }
        return result;
    }

    /// <summary>
    /// The z difference is multiplied by first's GetHeightValue(), so the result depends on
    /// argument order: positions (0,0) and (3,4) with a height value of 0.5 give sqrt(9 + 4) ≈
    /// 3.61, not 5. A null argument gives 9999999.
    /// </summary>
    public static float DistanceBetween(IAttackerUnit first, IAttackerUnit second)
    {
        if (null == first || null == second) return 9999999;
        Vector3 firstPos = first.GetPosition();
        Vector3 secondPos = second.GetPosition();
        float dx = firstPos.x - secondPos.x;
        float dz = (firstPos.z - secondPos.z) * first.GetHeightValue();
        return dx == 0 && dz == 0 ? 0 : Mathf.Sqrt(dx * dx + dz * dz);
    }

    public static bool CanCollideWith(IAttackerUnit source, IAttackerUnit target, int checkType)
    {
        return IsBlockedBy(source, target, checkType, DistanceBetween(source, target));
    }

    /// <summary>
    /// True when distance is at most the integer limit chosen by checkType, so a distance equal to
    /// the limit counts. Width and Height take the limit from the target; Front, Rear and Reach
    /// take it from the source. A null side returns false, even for AllCheck.
    /// </summary>
    public static bool IsBlockedBy(IAttackerUnit source, IAttackerUnit target, int checkType, float distance)
    {
        if (null == source || null == target) return false;
        int limit = 0;
        if (checkType == AllCheck) return true;
        if (checkType == WidthCheck) limit = target.GetTouchRadius();
        else if (checkType == FrontCheck) limit = source.GetRadius();
        else if (checkType == RearCheck) limit = source.GetFaction();
        else if (checkType == HeightCheck) limit = target.GetBlockRadius();
        else if (checkType == ReachCheck) limit = source.GetReach();
        return distance > limit ? false : true;
    }

    /// <summary>
    /// Keeps the unit inside an ellipse around center. Inside it, velocity passes unchanged; at or
    /// past the edge, an outward velocity loses its outward part, the step is pulled back onto the
    /// edge, and it is zeroed if it would end inside a blocker. Only velocity.x and velocity.z
    /// change.
    /// </summary>
    public static Vector3 ComputeSlideVector(IAttackerUnit unit, Vector3 center, float radius, Vector3 velocity, int[] classes)
    {
        // Blockers are gathered once, from the unit's current position, as units whose own block
        // radius covers that position.
        List<IAttackerUnit> blockers = GetBlockersAlong(unit, classes, HeightCheck);
        float ratio = 0.33f;
        float dx = unit.GetPosition().x - center.x;
        float dz = unit.GetPosition().z - center.z;
        // Dividing dz by 0.33 twice weights z about three times as much: radius 100 with the unit
        // at offset (0, 40) gives 40 / 0.33 ≈ 121 ≥ 100, so the slide logic runs.
        float distance = Mathf.Sqrt(dx * dx + dz * dz / ratio / ratio);
        if (distance < radius) return velocity;
        float angle = Mathf.Atan2(dz, dx);
        // cos(π/2 − angle) equals sin(angle), so toward is the projection of velocity on the unit
        // vector from center to the unit; zero or less means the unit is not moving outward.
        float toward = velocity.x * Mathf.Cos(angle) + velocity.z * Mathf.Cos(Mathf.PI / 2.0f - angle);
        if (toward <= 0) return velocity;
        // The four terms compute v − (v·u)u for u = (cos a, sin a), keeping only the tangential
        // part; with angle 0, velocity (5, 0, 3) becomes (0, 0, 3).
        float xFromX = velocity.x * Mathf.Cos(Mathf.PI / 2.0f - angle) * Mathf.Cos(Mathf.PI / 2.0f - angle);
        float zFromX = -1 * velocity.x * Mathf.Cos(Mathf.PI / 2.0f - angle) * Mathf.Cos(angle);
        float xFromZ = -1 * velocity.z * Mathf.Cos(angle) * Mathf.Cos(Mathf.PI / 2.0f - angle);
        float zFromZ = velocity.z * Mathf.Cos(angle) * Mathf.Cos(angle);
        velocity.x = xFromX + xFromZ;
        velocity.z = zFromX + zFromZ;

        Vector3 next = new Vector3(unit.GetPosition().x + velocity.x, unit.GetPosition().y + velocity.z * LevelConstants.FieldOfViewTangent, unit.GetPosition().z + velocity.z);
        dx = next.x - center.x;
        dz = next.z - center.z;
        // This second test scales z by NPC_90_Data.DepthRatio; multiplying dx and dz by radius /
        // distance moves the point onto that ellipse's edge along the ray from center, and
        // velocity then becomes the offset from the unit to that point.
        distance = Mathf.Sqrt(dx * dx + dz * dz / NPC_90_Data.DepthRatio / NPC_90_Data.DepthRatio);
        dx *= radius / distance;
        dz *= radius / distance;

        velocity.x = dx + center.x - unit.GetPosition().x;
        velocity.z = dz + center.z - unit.GetPosition().z;

        Vector3 target = new Vector3(unit.GetPosition().x + velocity.x, unit.GetPosition().y + velocity.z * LevelConstants.FieldOfViewTangent, unit.GetPosition().z + velocity.z);
        for (int k = 0; k < blockers.Count; k++) {
            Vector3 blockerPos = blockers[k].GetPosition();
            float blockerRadius = blockers[k].GetBlockRadius();
            dx = blockerPos.x - target.x;
            dz = blockerPos.z - target.z;
            distance = Mathf.Sqrt(dx * dx + dz * dz);
            // A target closer to a blocker than its block radius minus
            // StaticObjectData.CollisionMargin cancels the whole step.
            if (distance >= blockerRadius - StaticObjectData.CollisionMargin) continue;
            velocity.x = 0;
            velocity.z = 0;
            break;
        }
        return velocity;
    }

    /// <summary>
    /// Lets the unit slide past the first blocker it moves toward. GetBlockers puts the nearest
    /// first, and blockers the velocity points away from are skipped. The part of the velocity
    /// aimed at that blocker is removed, then zeroed if the slid step overlaps any blocker. A null
    /// unit or no such blocker returns velocity unchanged.
    /// </summary>
    public static Vector3 ComputeAvoidanceOffset(IAttackerUnit unit, int[] classes, int[] excluded, Vector3 velocity)
    {
        if (null == unit) return velocity;
        List<IAttackerUnit> blockers = GetBlockers(unit, classes, excluded, HeightCheck);
        for (int k = 0; k < blockers.Count; k++) {
            Vector3 blockerPos = blockers[k].GetPosition();
            int blockerRadius = blockers[k].GetBlockRadius();
            float dx = blockerPos.x - unit.GetPosition().x;
            float dz = blockerPos.z - unit.GetPosition().z;
            float angle = Mathf.Atan2(dz, dx);
            // NPC 속도와 플레이어 사이 방향의 수직성분벡터에 NPC 속도의 크기 곱한만큼을 포지션에 적용시키면 된다.
            // 벡터 a를 벡터 b에 투영했을 때 투영된 벡터의 크기는 |a| cosθ 이다.
            // 빨리 가고 있다 = NPC가 다가가는 플레이어 방향의 수직성분의 벡터의 크기가 크다.
            // 이 크기만큼 NPC 방향의 수직방향벡터에 NPC 속도의 크기를 곱한숫자만큼으로 움직이면 된다.
            float toward = velocity.x * Mathf.Cos(angle) + velocity.z * Mathf.Cos(Mathf.PI / 2.0f - angle);
            // Unlike ComputeSlideVector, a toward of exactly 0 goes on: the projection leaves
            // velocity as it is, but the overlap test below still runs.
            if (toward < 0) continue;
            // 플레이어 - NPC 사이 직선방향벡터에 대한 수직성분벡터, 이 벡터대로 움직인다.
            float xFromX = velocity.x * Mathf.Cos(Mathf.PI / 2.0f + angle) * Mathf.Cos(Mathf.PI / 2.0f + angle);
            float zFromX = velocity.x * Mathf.Cos(Mathf.PI / 2.0f + angle) * Mathf.Cos(angle);
            float xFromZ = velocity.z * Mathf.Cos(angle) * Mathf.Cos(Mathf.PI / 2.0f + angle);
            float zFromZ = velocity.z * Mathf.Cos(angle) * Mathf.Cos(angle);
            velocity.x = xFromX + xFromZ;
            velocity.z = zFromX + zFromZ;

            Vector3 next = new Vector3(unit.GetPosition().x + velocity.x, unit.GetPosition().y + velocity.z * LevelConstants.FieldOfViewTangent, unit.GetPosition().z + velocity.z);
            for (int m = 0; m < blockers.Count; m++) {
                blockerPos = blockers[m].GetPosition();
                blockerRadius = blockers[m].GetBlockRadius();
                dx = blockerPos.x - next.x;
                dz = blockerPos.z - next.z;
                // The distance is truncated to an int before it is compared with the integer
                // radius from GetBlockRadius.
                int distance = (int)Mathf.Sqrt(dx * dx + dz * dz);
                if (distance >= blockerRadius - StaticObjectData.CollisionMargin) continue;
                velocity.x = 0;
                velocity.z = 0;
                break;
            }
            // Only one blocker shapes the slide, though the overlap test above checks the step
            // against every blocker.
            break;
        }
        return velocity;
    }

    public static Vector3 AdjustForCollisions(IAttackerUnit unit, int[] classes, Vector3 velocity)
    {
        return ComputeAvoidanceOffset(unit, classes, new int[0], velocity);
    }

    /// <summary>
    /// Advances one NPC for one frame toward destination, or toward its dash target while a dash is
    /// active. A steering force of size maxForce, minus repulsion from nearby same-group NPCs, is
    /// clamped, integrated over Time.deltaTime, damped and speed-capped; obstacle avoidance may
    /// bend or stop it; the step is then slowed, clipped so it cannot pass the target, and written
    /// back with facing and z limits. The stored velocity feeds the next call.
    /// </summary>
    public static void MoveNpcTowards(BaseNPC npc, Vector3 destination)
    {
        if (null == npc) return;
        float forceX = 0;
        float forceZ = 0;
        float dx = destination.x - npc.GetPosition().x;
        float dz = destination.z - npc.GetPosition().z;
        // A dash target whose z equals GlobalVars.MinCameraHeight means no dash is active; NPCs of
        // neither dash class keep this value.
        Vector3 dashTarget = new Vector3(0.0f, 0.0f, GlobalVars.MinCameraHeight);
        if (EntityClassifier.IsOfClass(npc.GetClass(), EntityData.DashNpcClass)) dashTarget = (npc as DashNpc).GetDashTargetPos();
        else if (EntityClassifier.IsOfClass(npc.GetClass(), EntityData.StatNpcClass)) dashTarget = (npc as NpcStatProvider).GetDashTargetPos();
        // While dashing, dx and dz point at the dash target; these same values later drive facing
        // and the overshoot clip.
        if (dashTarget.z != GlobalVars.MinCameraHeight) {
            dx = dashTarget.x - npc.GetPosition().x;
            dz = dashTarget.z - npc.GetPosition().z;
        }
        float distance = Mathf.Sqrt(dx * dx + dz * dz);
        // A zero distance becomes 1 so the division stays finite; the steering force is then zero.
        distance = distance != 0 ? distance : 1;
        float maxForce = NPCData.BurstDelay * 1.5f * npc.GetMoveSpeed();
        // The else binds to the inner if, so the StatNpcClass branch too runs only during a dash;
        // otherwise maxForce stays based on GetMoveSpeed().
        if (dashTarget.z != GlobalVars.MinCameraHeight) if (EntityClassifier.IsOfClass(npc.GetClass(), EntityData.DashNpcClass)) maxForce = NPCData.BurstDelay * 1.5f * (npc as DashNpc).GetDashSpeed();
        else if (EntityClassifier.IsOfClass(npc.GetClass(), EntityData.StatNpcClass)) maxForce = NPCData.BurstDelay * 1.5f * (npc as NpcStatProvider).GetDashSpeed();
        forceX = dx / distance * maxForce;
        forceZ = dz / distance * maxForce;
        List<BaseNPC> npcs = MonoBasicLevel.levelManager.GetNpcManager().GetList();
        // Other living NPCs of the same separation group push this one away when their distance
        // lies between the smaller of both minimum ranges and the larger of both maximum ranges.
        for (int k = 0; k < npcs.Count; k++) {
            if (npcs[k] == npc) continue;
            if (!npcs[k].IsAlive()) continue;
            Vector3 otherPos = npcs[k].GetPosition();
            float ox = otherPos.x - npc.GetPosition().x;
            float oz = otherPos.z - npc.GetPosition().z;
            float otherDistance = Mathf.Sqrt(ox * ox + oz * oz);
            float maxRange = Mathf.Max(npc.GetSeparationMaxRange(), npcs[k].GetSeparationMaxRange());
            float minRange = Mathf.Min(npc.GetSeparationMinRange(), npcs[k].GetSeparationMinRange());
            if (otherDistance > maxRange || otherDistance < minRange || npcs[k].GetSeparationGroup() != npc.GetSeparationGroup()) continue;
            // Push size is the product of both repulsions over distance raised to
            // NPCData.BurstInterval; repulsions 2 and 3 at distance 4 with an exponent of 2 give 6
            // / 16 = 0.375, directed away from the other NPC.
            float repulsion = npc.GetRepulsion() * npcs[k].GetRepulsion() / Mathf.Pow(otherDistance, NPCData.BurstInterval);
            float pushX = repulsion * ox / otherDistance;
            float pushZ = repulsion * oz / otherDistance;
            forceX -= pushX;
            forceZ -= pushZ;
        }
        Vector2 force = new Vector2(forceX, forceZ);
        // The combined force keeps its direction but is cut to length maxForce.
        if (force.magnitude > maxForce) {
            forceX = force.normalized.x * maxForce;
            forceZ = force.normalized.y * maxForce;
        }
        float stepX = forceX * Time.deltaTime;
        float stepZ = forceZ * Time.deltaTime;
        float velX = npc.GetVelocity().x + stepX;
        float velZ = npc.GetVelocity().z + stepZ;
        velX *= 1 - NPCData.BurstDelay * Time.deltaTime;
        velZ *= 1 - NPCData.BurstDelay * Time.deltaTime;
        float speed = Mathf.Sqrt(velX * velX + velZ * velZ);
        // The speed limit is GetMoveSpeed() outside a dash and the dash speed during one; velocity
        // (6, 8) with a limit of 5 becomes (3, 4).
        if (dashTarget.z == GlobalVars.MinCameraHeight) {
            if (speed > npc.GetMoveSpeed()) {
                velX = npc.GetMoveSpeed() / speed * velX;
                velZ = npc.GetMoveSpeed() / speed * velZ;
            }
        } else {
            float dashSpeed = 0;
            if (EntityClassifier.IsOfClass(npc.GetClass(), EntityData.DashNpcClass)) dashSpeed = (npc as DashNpc).GetDashSpeed();
            else if (EntityClassifier.IsOfClass(npc.GetClass(), EntityData.StatNpcClass)) dashSpeed = (npc as NpcStatProvider).GetDashSpeed();
            if (speed > dashSpeed) {
                velX = dashSpeed / speed * velX;
                velZ = dashSpeed / speed * velZ;
            }
        }
        if (!EntityClassifier.IsOfClass(npc.GetClass(), EntityData.NoCollisionClass)) {
            int[] obstacles = new int[] { EntityData.ObstacleClass, EntityData.BarrierClass };
            Vector3 adjusted = AdjustForCollisions((IAttackerUnit)npc, obstacles, new Vector3(velX, 0.0f, velZ));
            velX = adjusted.x;
            velZ = adjusted.z;
            // A dash ends once both adjusted velocity components are below 2 in size: the target
            // returns to the no-dash value, the cooldown is set to what GetDashActiveCdTime
            // returns, and the just-started sync flag is cleared. NoCollisionClass NPCs skip this
            // block.
            if (EntityClassifier.IsOfClass(npc.GetClass(), EntityData.DashNpcClass) && Mathf.Abs(velX) < 2 && Mathf.Abs(velZ) < 2) {
                dashTarget.z = GlobalVars.MinCameraHeight;
                (npc as DashNpc).SetDashTargetPos(dashTarget);
                (npc as DashNpc).SetDashActiveCdTime((npc as DashNpc).GetDashActiveCdTime());
                (npc as DashNpc).SetSyncDashJustStarted(false);
            } else if (EntityClassifier.IsOfClass(npc.GetClass(), EntityData.StatNpcClass) && Mathf.Abs(velX) < 2 && Mathf.Abs(velZ) < 2) {
                dashTarget.z = GlobalVars.MinCameraHeight;
                (npc as NpcStatProvider).SetDashTargetPos(dashTarget);
                (npc as NpcStatProvider).SetDashActiveCdTime((npc as NpcStatProvider).GetDashActiveCdTime());
                (npc as NpcStatProvider).SetSyncDashJustStarted(false);
            }
        }
        // The step is scaled by 1 − (1 − speedRate) × slowWeight and by 1 − SHEEP_SLOW_RATIO;
        // speedRate 0.5, slowWeight 1 and a ratio of 0 halve it. The stored velocity stays
        // unscaled.
        float moveX = velX * Time.deltaTime * (1 - (1 - npc.GetSpeedRate()) * npc.GetSlowWeight()) * (1 - npc.SHEEP_SLOW_RATIO);
        float moveZ = velZ * Time.deltaTime * (1 - (1 - npc.GetSpeedRate()) * npc.GetSlowWeight()) * (1 - npc.SHEEP_SLOW_RATIO);
        // Facing lives in the sign of localScale.x, its size copied from localScale.z: moving
        // toward +x makes it negative, toward −x positive; a dx of 0 changes nothing.
        if (dx > 0) if (npc.GetTransform().localScale.x > 0) {
            Vector3 flipped = npc.GetTransform().localScale;
            flipped.x = -npc.GetTransform().localScale.z;
            npc.GetTransform().localScale = flipped;
        }
        if (dx < 0) if (npc.GetTransform().localScale.x < 0) {
            Vector3 restored = npc.GetTransform().localScale;
            restored.x = npc.GetTransform().localScale.z;
            npc.GetTransform().localScale = restored;
        }
        // Each axis is clipped to the remaining offset, so 0.3 left in x and a step of 0.5 give
        // 0.3.
        if (Mathf.Abs(moveX) > Mathf.Abs(dx)) moveX = dx;
        if (Mathf.Abs(moveZ) > Mathf.Abs(dz)) moveZ = dz;
        // y is not kept but derived from the new z times LevelConstants.FieldOfViewTangent, before
        // z is clamped; only z is bounded, x is not.
        Vector3 newPos = new Vector3(npc.GetPosition().x + moveX, (npc.GetPosition().z + moveZ) * LevelConstants.FieldOfViewTangent, npc.GetPosition().z + moveZ);
        if (newPos.z > npc.GetMaxZ()) newPos.z = npc.GetMaxZ();
        else if (newPos.z < npc.GetMinZ()) newPos.z = npc.GetMinZ();
        npc.SetPosition(newPos);
        npc.SetVelocity(new Vector3(velX, 0.0f, velZ));
    }

    /// <summary>
    /// A lighter move toward destination: no dash, force clamp, damping, obstacle avoidance or
    /// overshoot clip. The steering step already includes deltaTime, and only NPCs of the four
    /// swarm classes push, under the same group and range rules as MoveNpcTowards.
    /// </summary>
    public static void MoveNpcWithSeparation(BaseNPC npc, Vector3 destination)
    {
        if (null == npc) return;
        float dx = destination.x - npc.GetPosition().x;
        float dz = destination.z - npc.GetPosition().z;
        float distance = Mathf.Sqrt(dx * dx + dz * dz);
        distance = distance != 0 ? distance : 1;
        float maxForce = NPCData.BurstDelay * 1.5f * npc.GetMoveSpeed();
        float stepX = dx / distance * maxForce * Time.deltaTime;
        float stepZ = dz / distance * maxForce * Time.deltaTime;
        List<BaseNPC> npcs = MonoBasicLevel.levelManager.GetNpcManager().GetList();
        for (int k = 0; k < npcs.Count; k++) {
            if (npcs[k] == npc) continue;
            if (!npcs[k].IsAlive()) continue;
            if (!EntityClassifier.IsOfClass(npcs[k].GetClass(), new int[] { EntityData.SwarmClassA, EntityData.SwarmClassB, EntityData.SwarmClassC, EntityData.SwarmClassD })) continue;
            Vector3 otherPos = npcs[k].GetPosition();
            float ox = otherPos.x - npc.GetPosition().x;
            float oz = otherPos.z - npc.GetPosition().z;
            float otherDistance = Mathf.Sqrt(ox * ox + oz * oz);
            float maxRange = Mathf.Max(npc.GetSeparationMaxRange(), npcs[k].GetSeparationMaxRange());
            float minRange = Mathf.Min(npc.GetSeparationMinRange(), npcs[k].GetSeparationMinRange());
            if (otherDistance > maxRange || otherDistance < minRange || npcs[k].GetSeparationGroup() != npc.GetSeparationGroup()) continue;
            float repulsion = npc.GetRepulsion() * npcs[k].GetRepulsion() / Mathf.Pow(otherDistance, NPCData.BurstInterval);
            float pushX = repulsion * ox / otherDistance;
            float pushZ = repulsion * oz / otherDistance;
            // Unlike the steering term, the push is subtracted without a deltaTime factor.
            stepX -= pushX;
            stepZ -= pushZ;
        }
        float velX = npc.GetVelocity().x + stepX;
        float velZ = npc.GetVelocity().z + stepZ;
        float speed = Mathf.Sqrt(velX * velX + velZ * velZ);
        if (speed > npc.GetMoveSpeed()) {
            velX *= npc.GetMoveSpeed() / speed;
            velZ *= npc.GetMoveSpeed() / speed;
        }
        float moveX = velX * Time.deltaTime * (1 - (1 - npc.GetSpeedRate()) * npc.GetSlowWeight()) * (1 - npc.SHEEP_SLOW_RATIO);
        float moveZ = velZ * Time.deltaTime * (1 - (1 - npc.GetSpeedRate()) * npc.GetSlowWeight()) * (1 - npc.SHEEP_SLOW_RATIO);
        Vector3 newPos = new Vector3(npc.GetPosition().x + moveX, (npc.GetPosition().z + moveZ) * LevelConstants.FieldOfViewTangent, npc.GetPosition().z + moveZ);
        // Facing compares the new x with destination.x: left of it gives a negative x scale, right
        // of it a positive one.
        if (newPos.x < destination.x) if (npc.GetTransform().localScale.x > 0) {
            Vector3 flipped = npc.GetTransform().localScale;
            flipped.x = -npc.GetTransform().localScale.z;
            npc.GetTransform().localScale = flipped;
        }
        if (newPos.x > destination.x) if (npc.GetTransform().localScale.x < 0) {
            Vector3 restored = npc.GetTransform().localScale;
            restored.x = npc.GetTransform().localScale.z;
            npc.GetTransform().localScale = restored;
        }
        if (newPos.z > npc.GetMaxZ()) newPos.z = npc.GetMaxZ();
        else if (newPos.z < npc.GetMinZ()) newPos.z = npc.GetMinZ();
        npc.SetPosition(newPos);
        npc.SetVelocity(new Vector3(velX, 0.0f, velZ));
    }

    /// <summary>
    /// True when point (x, z) lies within the touch radius of a living EntityData.BlockingClass
    /// unit.
    /// </summary>
    public static bool IsBlockedAt(float x, float z)
    {
        int[] classes = new int[] { EntityData.BlockingClass };
        return CollisionManager.FindFirstCollision(x, z, classes) != null;
    }

    public static bool IsBlockedByAnyAt(float x, float z)
    {
        int[] classes = new int[] { EntityData.ObstacleClass, EntityData.BarrierClass };
        return CollisionManager.FindFirstCollision(x, z, classes) != null;
    }

    /// <summary>
    /// Searches a strip two screen widths long and returns its first entry or null. The reach is
    /// negative for players because the strip methods search toward −x for a player and +x
    /// otherwise; a width of 1280 gives a player reach of −2560.
    /// </summary>
    public static IAttackerUnit FindNearestAhead(IAttackerUnit unit, float angle, int[] classes)
    {
        if (null == unit) return null;
        int reach = unit.IsPlayer() ? -GlobalVars.GetScreenWidthForAspect() * 2 : GlobalVars.GetScreenWidthForAspect() * 2;
        List<IAttackerUnit> found = CollisionManager.GetEntitiesInConeSorted(unit, angle, (float)reach, classes);
        return found.Count > 0 ? found[0] : null;
    }

    /// <summary>
    /// A straight strip, not a cone: a candidate counts when its x lies in a window ahead of the
    /// unit and its distance to the line through the unit with slope tan(angle) is below
    /// candidate.GetFaction() + unit.GetReach(). The largest x goes first for a player, the
    /// smallest otherwise; later entries stay in scan order.
    /// </summary>
    public static List<IAttackerUnit> GetEntitiesInCone(IAttackerUnit unit, float angle, float reach, int[] classes)
    {
        if (null == unit) return new List<IAttackerUnit>();
        float slope = Mathf.Tan(angle);
        float zCoef = -1;
        float intercept = unit.GetPosition().z - slope * unit.GetPosition().x;
        List<IAttackerUnit> result = new List<IAttackerUnit>();
        List<IAttackerUnit> candidates = CollisionManager.GetNearbyEntities(classes);
        for (int k = 0; k < candidates.Count; k++) {
            if (!candidates[k].IsAlive()) continue;
            Vector3 pos = candidates[k].GetPosition();
            if (unit.IsPlayer()) {
                // A player's x window is [x + reach, x + faction/2], so reach must be negative;
                // for others it is [x − faction/2, x + reach].
                if (pos.x > unit.GetPosition().x + candidates[k].GetFaction() * 0.5f || pos.x < unit.GetPosition().x + reach) continue;
            } else if (pos.x < unit.GetPosition().x - candidates[k].GetFaction() * 0.5f || pos.x > unit.GetPosition().x + reach) continue;
            // Point-to-line distance for z = slope·x + intercept, i.e. |slope·x − z + intercept| /
            // sqrt(slope² + 1); with angle 0 it is |unit z − candidate z|.
            float lineDistance = Mathf.Abs(slope * pos.x + zCoef * pos.z + intercept) / Mathf.Sqrt(slope * slope + zCoef * zCoef);
            // The else belongs to the inner if, so only candidates inside the strip reach the
            // ordering branch.
            if (lineDistance < candidates[k].GetFaction() + unit.GetReach()) if (result.Count == 0) result.Add(candidates[k]);
            else {
                if (unit.IsPlayer()) if (!(result[0].GetPosition().x >= pos.x)) {
                    result.Insert(0, candidates[k]);
                    continue;
                }
                if (!unit.IsPlayer()) if (!(result[0].GetPosition().x <= pos.x)) {
                    result.Insert(0, candidates[k]);
                    continue;
                }
                result.Add(candidates[k]);
            }
        }
        return result;
    }

    /// <summary>
    /// Same window and line test as GetEntitiesInCone, but the half-width is only
    /// candidate.GetFaction(), and the whole list is sorted: descending x for players, ascending
    /// otherwise.
    /// </summary>
    public static List<IAttackerUnit> GetEntitiesInConeSorted(IAttackerUnit unit, float angle, float reach, int[] classes)
    {
        if (null == unit) return new List<IAttackerUnit>();
        float slope = Mathf.Tan(angle);
        float zCoef = -1;
        float intercept = unit.GetPosition().z - slope * unit.GetPosition().x;
        List<IAttackerUnit> result = new List<IAttackerUnit>();
        List<IAttackerUnit> candidates = GetNearbyEntities(classes);
        for (int k = 0; k < candidates.Count; k++) {
            if (!candidates[k].IsAlive()) continue;
            Vector3 pos = candidates[k].GetPosition();
            if (unit.IsPlayer()) {
                if (pos.x > unit.GetPosition().x + candidates[k].GetFaction() * 0.5f || pos.x < unit.GetPosition().x + reach) continue;
            } else if (pos.x < unit.GetPosition().x - candidates[k].GetFaction() * 0.5f || pos.x > unit.GetPosition().x + reach) continue;
            float lineDistance = Mathf.Abs(slope * pos.x + zCoef * pos.z + intercept) / Mathf.Sqrt(slope * slope + zCoef * zCoef);
            if (lineDistance < candidates[k].GetFaction()) result.Add(candidates[k]);
        }
        if (unit.IsPlayer()) result.Sort(CompareByXDescending);
        else result.Sort(CompareByXAscending);
        return result;
    }

    /// <summary>
    /// The difference is truncated to int, so units less than 1 apart in x compare as equal and, as
    /// List.Sort is unstable, may come in any order; 10.7 and 3.2 give (int)−7.5 = −7, so the first
    /// sorts before the second.
    /// </summary>
    private static int CompareByXDescending(IAttackerUnit first, IAttackerUnit second)
    {
        return (int)(-(first.GetPosition().x - second.GetPosition().x));
    }

    private static int CompareByXAscending(IAttackerUnit first, IAttackerUnit second)
    {
        return (int)(first.GetPosition().x - second.GetPosition().x);
    }

    /// <summary>
    /// Includes every candidate closer than minRadius in any direction, plus those from minRadius
    /// up to maxRadius inclusive that lie within angle radians of the forward axis, +x for
    /// non-players and −x for players.
    /// </summary>
    public static List<IAttackerUnit> GetEntitiesInRing(IAttackerUnit unit, float angle, float minRadius, float maxRadius, int[] classes)
    {
        if (null == unit) return new List<IAttackerUnit>();
        float minSq = minRadius * minRadius;// 최소 반지름
        float maxSq = maxRadius * maxRadius;// 최대 반지름
        float centerX = unit.GetPosition().x;
        float centerZ = unit.GetPosition().z;
        List<IAttackerUnit> result = new List<IAttackerUnit>();
        List<IAttackerUnit> candidates = GetNearbyEntities(classes);
        for (int k = 0; k < candidates.Count; k++) {
            if (!candidates[k].IsAlive()) continue;
            Vector3 pos = candidates[k].GetPosition();
            // 거리에 대한 제곱
            float distanceSq = Mathf.Pow(centerX - pos.x, 2) + Mathf.Pow(centerZ - pos.z, 2);
            if (distanceSq < minSq) {
                result.Add(candidates[k]);
            } else if (!(distanceSq > maxSq)) {
                // The absolute atan2 runs from 0 to π measured from +x, ignoring the z side, so
                // the sector spans ±angle; for a player it is mirrored, so a candidate straight at
                // −x gives π − π = 0.
                float direction = Mathf.Abs(Mathf.Atan2(pos.z - centerZ, pos.x - centerX));

                if (unit.IsPlayer()) direction = Mathf.PI - direction;
                if (direction < angle) result.Add(candidates[k]);
            }
        }
        return result;
    }

    /// <summary>
    /// Unlike GetEntitiesInRing, candidates closer than minRadius are ignored; the nearest inside
    /// the sector is returned, the first found on a tie, or null. bestSq starts above maxSq so any
    /// in-range candidate can win.
    /// </summary>
    public static IAttackerUnit FindNearestInRing(IAttackerUnit unit, float angle, float minRadius, float maxRadius, int[] classes)
    {
        if (null == unit) return null;
        float minSq = minRadius * minRadius;
        float maxSq = maxRadius * maxRadius;
        float centerX = unit.GetPosition().x;
        float centerZ = unit.GetPosition().z;
        List<IAttackerUnit> candidates = GetNearbyEntities(classes);
        float bestSq = maxSq + 1;
        IAttackerUnit nearest = null;
        for (int k = 0; k < candidates.Count; k++) {
            if (!candidates[k].IsAlive()) continue;
            Vector3 pos = candidates[k].GetPosition();
            float distanceSq = Mathf.Pow(centerX - pos.x, 2) + Mathf.Pow(centerZ - pos.z, 2);
            if (!(distanceSq >= minSq)) continue;
            if (!(distanceSq <= maxSq)) continue;
            float direction = Mathf.Abs(Mathf.Atan2(pos.z - centerZ, pos.x - centerX));
            if (unit.IsPlayer()) direction = Mathf.PI - direction;
            if (direction < angle && !(distanceSq >= bestSq)) {
                bestSq = distanceSq;
                nearest = candidates[k];
            }
        }
        return nearest;
    }

    /// <summary>
    /// A box test: a player collects units with x offset from −range to 0, others from 0 to range,
    /// and |z offset| must not exceed depth. &amp;&amp; binds before ||, so each side of the || is
    /// one case.
    /// </summary>
    public static List<IAttackerUnit> GetEntitiesBehind(IAttackerUnit unit, float depth, float range, int[] classes)
    {
        if (null == unit) return new List<IAttackerUnit>();
        float unitX = unit.GetPosition().x;
        float unitZ = unit.GetPosition().z;
        List<IAttackerUnit> result = new List<IAttackerUnit>();
        List<IAttackerUnit> candidates = GetNearbyEntities(classes);
        for (int k = 0; k < candidates.Count; k++) {
            if (!candidates[k].IsAlive()) continue;
            Vector3 pos = candidates[k].GetPosition();
            if (unit.IsPlayer() && !(pos.x - unitX < -range) && pos.x - unitX <= 0 || !unit.IsPlayer() && !(pos.x - unitX > range) && !(pos.x - unitX < 0)) if (!(Mathf.Abs(pos.z - unitZ) > depth)) result.Add(candidates[k]);
        }
        return result;
    }

    /// <summary>
    /// Mirror of GetEntitiesBehind: a player takes x offsets 0 to range, others −range to 0; a unit
    /// at the same x counts as both ahead and behind.
    /// </summary>
    public static List<IAttackerUnit> GetEntitiesAhead(IAttackerUnit unit, float depth, float range, int[] classes)
    {
        if (null == unit) return new List<IAttackerUnit>();
        float unitX = unit.GetPosition().x;
        float unitZ = unit.GetPosition().z;
        List<IAttackerUnit> result = new List<IAttackerUnit>();
        List<IAttackerUnit> candidates = GetNearbyEntities(classes);
        for (int k = 0; k < candidates.Count; k++) {
            if (!candidates[k].IsAlive()) continue;
            Vector3 pos = candidates[k].GetPosition();
            if (unit.IsPlayer() && !(pos.x - unitX > range) && pos.x - unitX >= 0 || !unit.IsPlayer() && !(pos.x - unitX < -range) && !(pos.x - unitX > 0)) if (!(Mathf.Abs(pos.z - unitZ) > depth)) result.Add(candidates[k]);
        }
        return result;
    }

    /// <summary>
    /// Finds the nearest unit in the travel direction whose block radius reaches the line through
    /// the unit with the given slope. towardLeft keeps candidates with x up to the unit's x plus
    /// their radius and prefers the largest x; otherwise x down to the unit's x minus the radius,
    /// preferring the smallest. Null when none qualifies.
    /// </summary>
    public static IAttackerUnit FindNearestAlongLine(IAttackerUnit unit, float slope, bool towardLeft, int[] classes)
    {
        if (null == unit) return null;
        float lineSlope = slope;
        float zCoef = -1;
        float intercept = unit.GetPosition().z - lineSlope * unit.GetPosition().x;
        List<IAttackerUnit> candidates = GetNearbyEntities(classes);
        IAttackerUnit nearest = null;
        for (int k = 0; k < candidates.Count; k++) {
            if (!candidates[k].IsAlive()) continue;
            Vector3 pos = candidates[k].GetPosition();
            int radius = candidates[k].GetBlockRadius();
            if (towardLeft) {
                if (pos.x > unit.GetPosition().x + radius) continue;
            } else if (pos.x < unit.GetPosition().x - radius) continue;
            float lineDistance = Mathf.Abs(lineSlope * pos.x + zCoef * pos.z + intercept) / Mathf.Sqrt(lineSlope * lineSlope + zCoef * zCoef);
            // The hit width is the candidate's GetBlockRadius value. The nearest one in the travel
            // direction replaces the current pick.
            if (lineDistance < radius) if (nearest == null) nearest = candidates[k];
            else {
                if (towardLeft) if (!(nearest.GetPosition().x >= pos.x)) {
                    nearest = candidates[k];
                    continue;
                }
                if (!towardLeft) if (!(nearest.GetPosition().x <= pos.x)) nearest = candidates[k];
            }
        }
        return nearest;
    }

    /// <summary>
    /// Shortens movement so the unit stops at the edge of the first unit on its path, whose line
    /// uses slope movement.z / movement.x and heads left for a negative movement.x. The gap is the
    /// x–z distance between centres minus StaticObjectData.GetRadius for the blocker's class.
    /// </summary>
    public static Vector3 ClampToBlocker(IAttackerUnit unit, Vector3 movement, int[] classes)
    {
        if (null == unit) return movement;
        IAttackerUnit blocker = FindNearestAlongLine(unit, movement.z / movement.x, movement.x < 0, classes);
        if (blocker != null) {
            float gap = Vector2.Distance(new Vector2(blocker.GetPosition().x, blocker.GetPosition().z), new Vector2(unit.GetPosition().x, unit.GetPosition().z)) - StaticObjectData.GetRadius(blocker.GetClass());
            float length = new Vector2(movement.x, movement.z).magnitude;
            // A longer gap leaves movement unchanged; otherwise x and z scale to length gap: gap 3
            // and movement (4, y, 3) of length 5 give (2.4, y, 1.8). y is never changed.
            if (gap > length) return movement;
            movement.x = movement.x * (gap / length);
            movement.z = movement.z * (gap / length);
        }
        return movement;
    }
}
