/*
 * ObjectList groups monitored items in ObjList under an optional parent item, both settable after
 * construction.
 */
using System;
using System.Collections.Generic;
using Ixtario.DataBase;

namespace Ixtario.Monitoring
{
    [Serializable]
    public class ObjectList
    {
        public Object Parent;
        public List<Object> ObjList;

        public ObjectList(string _groupname, Object _parent = null)
        {
            Parent = _parent;
            ObjList = new List<Object>();
        }      
    }
}
