namespace VelteRel.Prinevik.Common.Device.AccessControl
{
    public enum PacketCommand : int
    {
        /// <summary>
        /// Codes are explicit integers, so never renumber existing members.
        /// </summary>
        None = 0,

        // Dooer
        Door_ForceOpen = 1,    // DOOR.FORCE.OPING
        Door_Status = 2,       // DOOR.STATUS
        Door_AlwaysClose = 3,  // DOOR.ALWAYS.CLOSE
        Door_AlwaysOpen = 4,   // DOOR.ALWAYS.OPEN
        Door_ModeNomal = 5,    // DOOR.MODE.NOMAL
        
        // 사용자
        User_Certification = 6, // 사용자 인증
        Add_User = 7,           // 사용자 추가
        
        /// <summary>
        /// Values 8 to 10 follow the door and user codes in order.
        /// </summary>
        Check_Version = 8,
        Certification_Success = 9,
        Certification_Fail = 10,
    }
}
