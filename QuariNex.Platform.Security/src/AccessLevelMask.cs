using System;
using System.Collections.Generic;

namespace QuariNex.Platform.Security
{
    /// <summary>
    /// Masks for setting IActiveRight value dynamically
    /// </summary>
    public static class AccessLevelMask
    {
        //positive alternatives
        /// <summary>
        /// ReadMask
        /// </summary>
        public static readonly int Read			= 1;			//0000 0001
        /// <summary>
        /// WriteMask
        /// </summary>
        public static readonly int Write		= 2;			//0000 0010
        /// <summary>
        /// DeleteMask
        /// </summary>
        public static readonly int Delete		= 4;			//0000 0100
        /// <summary>
        /// CreateMask
        /// </summary>
        public static readonly int Create		= 8;			//0000 1000
        /// <summary>
        /// ExecuteMask
        /// </summary>
        public static readonly int Execute		= 16;			//0001 0000

        //negative alternatives (denysetting by some user in a group or profiles) High priority!
        /// <summary>
        /// ReadDenyMask
        /// </summary>
        public static readonly int ReadDeny		= 256;			//0001 0000 0000
        internal static readonly int ReadDenyEvalMask		= 16;			//0000 0000 0000 0000 0001 0000
        /// <summary>
        /// WriteDenyMask
        /// </summary>
        public static readonly int WriteDeny	= 512;			//0010 0000 0000
        internal static readonly  int WriteDenyEvalMask		= 17;			//0000 0000 0000 0000 0001 0001

        /// <summary>
        /// DeleteDenyMask
        /// </summary>
        public static readonly int DeleteDeny	= 1024;			//0100 0000 0000
        internal static readonly int DeleteDenyEvalMask		= 27;			//0000 0000 0000 0000 0001 1011

        /// <summary>
        /// CreateDenyMask
        /// </summary>
        public static readonly int CreateDeny	= 2048;			//1000 0000 0000
        internal static readonly int CreateDenyEvalMask		= 23;			//0000 0000 0000 0000 0001 0111

        /// <summary>
        /// ExecuteDenyMask
        /// </summary>
        public static readonly int ExecuteDeny	= 4096;			//0001 0000 0000 0000
        internal static readonly int ExecuteDenyEvalMask	= 15;			//0000 0000 0000 0000 0000 1111
    }


    /// <summary>
    /// SecurityBase class
    /// </summary>
    public static class SecurityBase
    {
        /// <summary>
        /// Security base access element name
        /// </summary>
        public static readonly string ObjectBaseAccess = "99001323-1950-49e5-B161-0F4D665B57A6";

        //lowpriority as we dont set them

        /// <summary>
        /// Default AccessRight setting
        /// </summary>
        public static readonly int DefaultAccessRight = AccessLevelMask.Read | AccessLevelMask.Write | AccessLevelMask.Create | AccessLevelMask.Delete | AccessLevelMask.Execute;


        //medium priority getting value from user/group/profile(s) setting

        /// <summary>
        /// Default ActiveRight setting
        /// </summary>
        public static readonly int DefaultActiveRight = AccessLevelMask.Read | AccessLevelMask.Write | AccessLevelMask.Create | AccessLevelMask.Delete | AccessLevelMask.Execute | AccessLevelMask.ReadDeny | AccessLevelMask.WriteDeny | AccessLevelMask.CreateDeny | AccessLevelMask.DeleteDeny | AccessLevelMask.ExecuteDeny;
        //highpriority evaluateable against accessright setting and activeright setting with allowed default value

        /// <summary>
        /// Non Active Right Setting.
        /// </summary>
        public static readonly int NonActiveRight = 0;


        #region static calculation methods


        /// <summary>
        /// Evaluates the final result access level for an IActiveRight derived value object using the value and no user active rights set
        /// </summary>
        /// <param name="accessLevelValue"></param>
        /// <returns></returns>
        public static int EvaluateResultAccessLevel(int accessLevelValue)
        {
            int result = accessLevelValue;

            // Execute section
            if ((accessLevelValue & AccessLevelMask.ExecuteDeny) != 0)
            {
                result = result & AccessLevelMask.ExecuteDenyEvalMask;
            }

            // Read section
            if ((accessLevelValue & AccessLevelMask.ReadDeny) != 0)
            {
                result = result & AccessLevelMask.ReadDenyEvalMask;
            }

            // Write section
            if ((accessLevelValue & AccessLevelMask.WriteDeny) != 0)
            {
                result = result & AccessLevelMask.WriteDenyEvalMask;
            }

            // Delete section
            if ((accessLevelValue & AccessLevelMask.DeleteDeny) != 0)
            {
                result = result & AccessLevelMask.DeleteDenyEvalMask;
            }

            // Create section
            if ((accessLevelValue & AccessLevelMask.CreateDeny) != 0)
            {
                result = result & AccessLevelMask.CreateDenyEvalMask;
            }

            return result;
        }

        public static string AccessLevelText(int accessLevelMask)
        {
            string result = string.Empty;

            // Read section
            if ((accessLevelMask & AccessLevelMask.Read) != 0)
            {
                result = result + "Read,";
            }

            // Write section
            if ((accessLevelMask & AccessLevelMask.Write) != 0)
            {
                result = result + "Write,";
            }

            // Delete section
            if ((accessLevelMask & AccessLevelMask.Delete) != 0)
            {
                result = result + "Delete,";
            }

            // Create section
            if ((accessLevelMask & AccessLevelMask.Create) != 0)
            {
                result = result + "Create,";
            }

            // Execute section
            if ((accessLevelMask & AccessLevelMask.Execute) != 0)
            {
                result = result + "Execute,";
            }



            // ReadDeny section
            if ((accessLevelMask & AccessLevelMask.ReadDeny) != 0)
            {
                result = result + "ReadDeny,";
            }

            // WriteDeny section
            if ((accessLevelMask & AccessLevelMask.WriteDeny) != 0)
            {
                result = result + "WriteDeny,";
            }

            // DeleteDeny section
            if ((accessLevelMask & AccessLevelMask.DeleteDeny) != 0)
            {
                result = result + "DeleteDeny,";
            }

            // CreateDeny section
            if ((accessLevelMask & AccessLevelMask.CreateDeny) != 0)
            {
                result = result + "CreateDeny,";
            }

            // ExecuteDeny section
            if ((accessLevelMask & AccessLevelMask.ExecuteDeny) != 0)
            {
                result = result + "ExecuteDeny,";
            }





            if (result.EndsWith(","))
            {
                int remove = result.Length;
                result = result.Remove(remove - 1, 1);
            }

            return result;
        }


        /// <summary>
        /// Evaluates the final result access level for an IActiveRight derived value object using the value and user active rights set
        /// </summary>
        /// <param name="accessLevelValue"></param>
        /// /// <param name="activeRights"></param>
        /// <returns></returns>
        public static int EvaluateResultAccessLevel(int accessLevelValue, int activeRights)
        {
            return EvaluateResultAccessLevel(accessLevelValue) & activeRights;
        }


        /// <summary>
        /// Sets the selected access right
        /// </summary>
        /// <param name="currentActiveRight"></param>
        /// <param name="accessLevelValue"></param>
        public static int SetActiveRight(int currentActiveRight, int accessLevelValue)
        {
            int result = currentActiveRight & ~(accessLevelValue);

            result = result | accessLevelValue;

            return result;
        }


        /// <summary>
        /// ReSet the selected access right
        /// </summary>
        /// <param name="currentActiveRight"></param>
        /// <param name="accessLevelValue"></param>
        public static int ReSetActiveRight(int currentActiveRight, int accessLevelValue)
        {
            return currentActiveRight & ~(accessLevelValue);
        }



        /// <summary>
        /// Evaluates the final result access level for an IActiveRight derived value object using the value
        /// </summary>
        /// <param name="theAccessLevelObject"></param>
        /// <returns></returns>
        public static int EvaluateResultAccessLevel(IAccessLevel theAccessLevelObject)
        {
            return EvaluateResultAccessLevel(theAccessLevelObject.AccessRightLevel);
        }


        public static bool HasAccessRight(int accessRightValue, int accessLevelMask)
        {
            //set on the object
            if ((accessRightValue & accessLevelMask) == 0)
            {
                return false;
            }

            return true;
        }


        public static bool HasAccessRight(IAccessLevel theAccessLevelObject, int accessLevelMask)
        {
            //set on the object
            if ((theAccessLevelObject.AccessRightLevel & accessLevelMask) == 0)
            {
                return false;
            }

            return true;
        }


        public static int AccessLevelConvert(bool read, bool write, bool delete, bool create, bool execute, bool readDeny, bool writeDeny, bool deleteDeny, bool createDeny, bool executeDeny)
        {
            int access_level = 0;
            access_level = access_level | (read ? AccessLevelMask.Read : 0);
            access_level = access_level | (write ? AccessLevelMask.Write : 0);
            access_level = access_level | (delete ? AccessLevelMask.Delete : 0);
            access_level = access_level | (create ? AccessLevelMask.Create : 0);
            access_level = access_level | (execute ? AccessLevelMask.Execute : 0);

            access_level = access_level | (readDeny ? AccessLevelMask.ReadDeny : 0);
            access_level = access_level | (writeDeny ? AccessLevelMask.WriteDeny : 0);
            access_level = access_level | (deleteDeny ? AccessLevelMask.DeleteDeny : 0);
            access_level = access_level | (createDeny ? AccessLevelMask.CreateDeny : 0);
            access_level = access_level | (executeDeny ? AccessLevelMask.ExecuteDeny : 0);

            return access_level;

        }

        public static void AccessLevelConvert(int accesslevel, out bool read, out bool write, out bool delete, out bool create, out bool execute, out bool readDeny, out bool writeDeny, out bool deleteDeny, out bool createDeny, out bool executeDeny)
        {
            read = ((accesslevel & AccessLevelMask.Read) != 0) ? true : false;
            write = ((accesslevel & AccessLevelMask.Write) != 0) ? true : false;
            delete = ((accesslevel & AccessLevelMask.Delete) != 0) ? true : false;
            create = ((accesslevel & AccessLevelMask.Create) != 0) ? true : false;
            execute = ((accesslevel & AccessLevelMask.Execute) != 0) ? true : false;

            readDeny = ((accesslevel & AccessLevelMask.ReadDeny) != 0) ? true : false;
            writeDeny = ((accesslevel & AccessLevelMask.WriteDeny) != 0) ? true : false;
            deleteDeny = ((accesslevel & AccessLevelMask.DeleteDeny) != 0) ? true : false;
            createDeny = ((accesslevel & AccessLevelMask.CreateDeny) != 0) ? true : false;
            executeDeny = ((accesslevel & AccessLevelMask.ExecuteDeny) != 0) ? true : false;

        }

        #endregion
    }



}
