// Stand-in for the workstation's registration record (NovelDBDefine.DTO.Scan): the checked organ and
// the operating doctor of a registered scan.
namespace NovelDBDefine.DTO.Scan
{
    public class CheckInfoDTO
    {
        public string OrganName { get; set; }
        public string OperateDoctorName { get; set; }
    }

    public class RegisterDTO
    {
        public CheckInfoDTO CheckInfo { get; set; }
    }
}
