// A small working replacement for the Seeker and Path of the A* Pathfinding Project, which no registry
// serves. The scenes have no obstacles, so a path runs straight from start to end.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
    public class Path
    {
        public bool error;
        public List<Vector3> vectorPath = new List<Vector3>();
    }

    public class Seeker : MonoBehaviour
    {
        // Waypoints about one a unit, the start first and the end last, handed to the callback
        public Path StartPath(Vector3 start, Vector3 end, Action<Path> callback)
        {
            var path = new Path();
            int steps = Math.Max(1, (int)Math.Round(Vector3.Distance(start, end)));
            for (int i = 0; i <= steps; i++)
                path.vectorPath.Add(start + (end - start) * ((float)i / steps));
            callback(path);
            return path;
        }
    }
}
