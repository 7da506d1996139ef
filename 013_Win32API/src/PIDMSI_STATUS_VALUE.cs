/*
 * Lists document status codes as ints: consecutive values 0 to 8, then 32767 for any other status.
 * Values 9 to 32766 have no name, but the enum can still hold them.
 */
namespace Win32API {
    public enum PIDMSI_STATUS_VALUE : int {
        PIDMSI_STATUS_NORMAL = 0,
        PIDMSI_STATUS_NEW = 1,
        PIDMSI_STATUS_PRELIM = 2,
        PIDMSI_STATUS_DRAFT = 3,
        PIDMSI_STATUS_INPROGRESS = 4,
        PIDMSI_STATUS_EDIT = 5,
        PIDMSI_STATUS_REVIEW = 6,
        PIDMSI_STATUS_PROOF = 7,
        PIDMSI_STATUS_FINAL = 8,
        PIDMSI_STATUS_OTHER = 32767,
    }
}
