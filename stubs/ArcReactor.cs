/*
 * Stand-in for the Arc Reactor laser asset (ArcReactor_Launcher, ArcReactor_Arc, RayInfo,
 * ArcReactorHitInfo). Nothing is drawn, but the beam works: each frame every launched ray is traced
 * from the launcher along its forward direction with Physics raycasts, reflected off colliders
 * whose tag is in reflectTags, and stopped by any other collider. Each collider on the path gets
 * ArcReactorHit, and colliders that the ray starts inside get ArcReactorTouch. The ray's shape is
 * its list of points (start, each reflection, end). An arc counts elapsedTime up to its lifetime
 * and then ends.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ArcReactor_Arc : MonoBehaviour
{
    public float lifetime;
    public float elapsedTime;
}

public class RayInfo
{
    public ArcReactor_Arc arc;
    public Transform[] shape = new Transform[0];
    public ArcReactor_Launcher launcher;
}

public class ArcReactorHitInfo
{
    public RaycastHit raycastHit;
    public RayInfo rayInfo;
    public ArcReactor_Launcher launcher;
}

public class ArcReactor_Launcher : MonoBehaviour
{
    public List<string> reflectTags = new List<string>();
    public float distance = 100;
    public int maxReflections = 20;
    public List<RayInfo> Rays = new List<RayInfo>();

    public RayInfo LaunchRay(float lifetime, float elapsedTime = 0)
    {
        var go = new GameObject("Arc");
        go.transform.SetParent(transform, false);
        var arc = go.AddComponent<ArcReactor_Arc>();
        arc.lifetime = lifetime;
        arc.elapsedTime = elapsedTime;
        var ray = new RayInfo { arc = arc, launcher = this };
        Rays.Add(ray);
        Trace(ray);
        return ray;
    }

    void Update()
    {
        foreach (var ray in Rays.ToList())
        {
            if (!ray.arc) { Rays.Remove(ray); continue; }
            ray.arc.elapsedTime += Time.deltaTime;
            if (ray.arc.elapsedTime >= ray.arc.lifetime)
            {
                Rays.Remove(ray);
                Destroy(ray.arc.gameObject);
                continue;
            }
            Trace(ray);
        }
    }

    void OnDisable()
    {
        foreach (var ray in Rays) if (ray.arc) Destroy(ray.arc.gameObject);
        Rays.Clear();
    }

    void Trace(RayInfo ray)
    {
        var points = new List<Vector3> { transform.position };
        var hits = new List<RaycastHit>();
        var origin = transform.position;
        var direction = transform.forward;
        var left = distance;
        var touched = Physics.Colliders().Where(c => !c.isTrigger && c.Contains(origin)).ToList();
        for (int i = 0; i <= maxReflections && left > 0; i++)
        {
            var hit = Physics.RaycastAll(new Ray(origin, direction), left).FirstOrDefault(h => h.distance > 1e-4f);
            if (hit.collider == null) { points.Add(origin + direction * left); break; }
            points.Add(hit.point);
            hits.Add(hit);
            if (!reflectTags.Contains(hit.collider.tag)) break;
            left -= hit.distance;
            direction = Vector3.Reflect(direction, hit.normal).normalized;
            origin = hit.point;
        }
        var arcTransform = ray.arc.transform;
        while (arcTransform.childCount < points.Count) new GameObject("Point").transform.SetParent(arcTransform, false);
        while (arcTransform.childCount > points.Count) DestroyImmediate(arcTransform.GetChild(arcTransform.childCount - 1).gameObject);
        for (int i = 0; i < points.Count; i++) arcTransform.GetChild(i).position = points[i];
        ray.shape = Enumerable.Range(0, points.Count).Select(i => arcTransform.GetChild(i)).ToArray();
        foreach (var c in touched)
            c.gameObject.SendMessage("ArcReactorTouch", new ArcReactorHitInfo { rayInfo = ray, launcher = this, raycastHit = new RaycastHit { collider = c, point = transform.position } });
        foreach (var hit in hits)
            if (hit.collider) hit.collider.gameObject.SendMessage("ArcReactorHit", new ArcReactorHitInfo { raycastHit = hit, rayInfo = ray, launcher = this });
    }
}
