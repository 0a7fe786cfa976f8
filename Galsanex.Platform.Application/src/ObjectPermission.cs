/*
 * Stores and reads role permissions on a single object by linking three tables: a Permissionable
 * row for the object, a Permission row for the code, and a PermissionJoin row that ties the
 * permission to a role with a Deny flag. Save is the only writer and creates any of these rows
 * that are missing, in that order, because each row needs the ID of the one before it.
 * GetByPrimaryKey reads one result back through the same three-table join. DeleteByPrimaryKey
 * removes only the role's joins. Access is handled as ALLOW, DENY or NONE without regard to case,
 * and NONE means delete.
 */
using System;
using System.Linq;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public partial class ObjectPermission : ISecurable
    {
        /// <summary>
        /// Identifies the object and is matched against Permissionable.ObjectID rather than against
        /// a Permissionable key.
        /// </summary>
        public Guid ParentID { get; set; }

        /// <summary>
        /// Stored in PermissionJoin.ParentID, so the role is identified by its name string.
        /// </summary>
        public string RoleName { get; set; }

        public string PermissionCode { get; set; }

        /// <summary>
        /// Read back only as "ALLOW" or "DENY"; Save also accepts "NONE", and any other value is
        /// stored as a deny.
        /// </summary>
        public string Access { get; set; }

        /// <summary>
        /// Used as the Permissionable Title when Save creates one, and filled back from that Title
        /// by GetByPrimaryKey.
        /// </summary>
        public string ParentTitle { get; set; }

        /// <summary>
        /// Used as the Permissionable Name when Save creates one, and filled back from that Name by
        /// GetByPrimaryKey.
        /// </summary>
        public string ParentType { get; set; }

        public ObjectPermission() { }

        /// <summary>
        /// Returns an unsaved ObjectPermission whose ParentID has been set to the passed-in
        /// value.
        /// </summary>
        /// <param name="ParentID"></param>
        /// <returns></returns>
        public static ObjectPermission GetNew(Guid ParentID)
        {
            ValidateParameter.EnsureGuidIsNotEmpty<ObjectPermission>(ParentID, "ParentID", "GetNew", true);
            return new ObjectPermission() { ParentID = ParentID };
        }

        public ValidationResultCollection Save() {
            // The required-field checks add to results but do not return early; later steps run on
            // whatever values are present.
            ValidationResultCollection results = ValidationResultCollection.Success;
            if (string.IsNullOrEmpty(PermissionCode))
                results += ValidationResult.InvalidField("PermissionCode", "is required");
            if (string.IsNullOrEmpty(RoleName))
                results += ValidationResult.InvalidField("RoleName", "is required");
            if (string.IsNullOrEmpty(Access))
                results += ValidationResult.InvalidField("Access", "is required");

            // A null Access becomes "DENY" for the branching below, so "allow" and "ALLOW" behave
            // the same.
            var access = (Access ?? "DENY").ToUpper();
            // The existing setting decides the branch: existing plus NONE deletes, missing plus
            // anything but NONE creates, and the other two cases write nothing.
            var currentItem = ObjectPermission.GetByPrimaryKey(ParentID, RoleName, PermissionCode);
            if (currentItem != null)
            {
                // When a setting already exists and access is not NONE, nothing is written, so a
                // stored ALLOW is not changed to DENY here.
                if (access == "NONE")
                    return ObjectPermission.DeleteByPrimaryKey(ParentID, RoleName, PermissionCode);
            }
            else if (access != "NONE")
            {
                using (PlatformDataContext DB = new PlatformDataContext(Connection.GetConnectionString()))
                {
                    // Looks up the object's Permissionable with a query that is separate from the
                    // CRUD updates below, which persist through their own calls.
                    var perm = (from pm in DB.tw_Permissionables
                                where pm.ObjectID == ParentID
                                select new Permissionable(pm)).FirstOrDefault();

                    if (perm == null)
                    {
                        // Creates the object's Permissionable only on first use, with defaults of
                        // "Object" when title and type are unset.
                        perm = GalsanexCrudApplicationLogicBase<Permissionable, tw_Permissionable, Permissionable.Full, Permissionable.App>.New();
                        perm.ObjectID = ParentID;
                        perm.Title = ParentTitle ?? "Object";
                        perm.Name = ParentType ?? "Object";
                        perm.Type = "Object";
                        results = results + GalsanexCrudApplicationLogic<Permissionable, tw_Permissionable, Permissionable.Full, Guid, Permissionable.App>.Update(perm);
                    }

                    // Once results holds a failure, the later rows are not created, so no
                    // Permission is left without a Permissionable.
                    if (results.WasSuccessful)
                    {
                        // A permission is unique per Permissionable and code, so an existing
                        // Permission row is reused instead of duplicated.
                        var p = (from x in DB.tw_Permissions
                                 where x.PermissionableID == perm.PermissionableID && x.PermissionCode == PermissionCode
                                 select new Permission(x)).FirstOrDefault();

                        if (p == null)
                        {
                            p = Permission.App.NewWithPermissionableID(perm.PermissionableID);
                            p.PermissionCode = PermissionCode;
                            p.FriendlyName = "Object permission " + ParentTitle;
                            results = results + GalsanexCrudApplicationLogic<Permission, tw_Permission, Permission.Full, Guid, Permission.App>.Update(p);
                        }

                        if (results.WasSuccessful)
                        {
                            // share the permission.
                            var pj = (from xx in DB.tw_PermissionJoins
                                      where xx.ParentID == RoleName && xx.PermissionID == p.PermissionID
                                      select new PermissionJoin(xx)).FirstOrDefault();

                            if (pj == null)
                            {
                                pj = GalsanexCrudApplicationLogicBase<PermissionJoin, tw_PermissionJoin, PermissionJoin.Full, PermissionJoin.App>.New();
                                pj.ParentID = RoleName;
                                pj.Active = true;
                                pj.PermissionID = p.PermissionID;
                            }
                            // Only "ALLOW" clears Deny. For example "deny" becomes "DENY" and sets
                            // Deny true, and so does "READ".
                            if (access == "ALLOW")
                                pj.Deny = false;
                            else
                                pj.Deny = true;

                            // Saves the join whether it was found or newly built, so the Deny flag
                            // is always written.
                            results = results + GalsanexCrudApplicationLogic<PermissionJoin, tw_PermissionJoin, PermissionJoin.Full, Guid, PermissionJoin.App>.Update(pj);
                        }
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// The role's permission with this code on the object, or null when none is set. Access
        /// reads ALLOW or DENY from the join's Deny flag.
        /// </summary>
        public static ObjectPermission GetByPrimaryKey(Guid ParentID, string RoleName, string PermissionCode)
        {
            using (PlatformDataContext DB = new PlatformDataContext(Connection.GetConnectionString()))
            {
                // Filters by object, code and role and takes the first match, so it returns null
                // when any of the three rows is missing.
                return (from pj in DB.tw_PermissionJoins
                        join p in DB.tw_Permissions on pj.PermissionID equals p.PermissionID
                        join pm in DB.tw_Permissionables on p.PermissionableID equals pm.PermissionableID
                        where pm.ObjectID == ParentID && p.PermissionCode == PermissionCode && pj.ParentID == RoleName
                        select new ObjectPermission
                        {
                            // Echoes the arguments back, so the result's keys match the lookup
                            // exactly.
                            ParentID = ParentID,
                            RoleName = RoleName,
                            PermissionCode = PermissionCode,
                            Access = pj.Deny ? "DENY" : "ALLOW",
                            ParentTitle = pm.Title,
                            ParentType = pm.Name
                        }).FirstOrDefault();
            }
        }

        /// <summary>
        /// Removes the role's joins to the object's permission with this code.
        /// </summary>
        public static ValidationResultCollection DeleteByPrimaryKey(Guid ParentID, string RoleName, string PermissionCode)
        {
            var results = ValidationResultCollection.Success;
            System.Collections.Generic.List<Guid> joinIDs;
            using (PlatformDataContext DB = new PlatformDataContext(Connection.GetConnectionString()))
            {
                // Collects the join IDs and then lets the data context close before deleting, so
                // each row is deleted through the CRUD layer rather than through this context.
                joinIDs = (from pj in DB.tw_PermissionJoins
                           join p in DB.tw_Permissions on pj.PermissionID equals p.PermissionID
                           join pm in DB.tw_Permissionables on p.PermissionableID equals pm.PermissionableID
                           where pm.ObjectID == ParentID && p.PermissionCode == PermissionCode && pj.ParentID == RoleName
                           select pj.PermissionJoinID).ToList();
            }
            // An empty list leaves results as Success. The Permission and Permissionable rows are
            // kept for reuse.
            foreach (var joinID in joinIDs)
                results = results + GalsanexCrudApplicationLogic<PermissionJoin, tw_PermissionJoin, PermissionJoin.Full, Guid, PermissionJoin.App>.Delete(joinID, true);
            return results;
        }

        /// <summary>
        /// Fixed name that this type reports through ISecurable.
        /// </summary>
        public string SecurableName { get { return "ObjectPermission"; } }
    }
}
