namespace RenviRex
{
    public class MyDateTime
    {
        /// <summary>
        /// Dieu kien: field cung ngay voi tham so @field
        /// </summary>
        public static string BuilDateWhere_Equa(string field)
        {
            return "datediff(day," + field + ",@" + field + ")=0";
        }

        /// <summary>
        /// Dieu kien: field tu ngay @TuNgay den ngay @DenNgay (ca hai ngay)
        /// </summary>
        public static string BuilDateWhere_Between(string field)
        {
            return "datediff(day,@TuNgay," + field + ")>=0 AND datediff(day," + field + ",@DenNgay)>=0";
        }
    }
}
