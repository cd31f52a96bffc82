/// <summary>
/// Vietnamese texts: the ten loading tips.
/// </summary>
public static class StringManager
{
    /// <summary>
    /// The tips are whole sentences in capitals with Vietnamese diacritics, numbered from 1 to
    /// match the summary's ten.
    /// </summary>
    public const string Vn_Tip1 = "DÙNG SAVE ME ĐỂ TIẾP TỤC CUỘC PHIÊU LƯU";
    public const string Vn_Tip2 = "KHIÊN BẢO VỆ BẠN TRONG MỘT KHOẢNG THỜI GIAN";
    public const string Vn_Tip3 = "BẠN CÓ THỂ ĐỔI TAY TRÁI HOẶC TAY PHẢI TRONG CÀI ĐẶT";
    public const string Vn_Tip4 = "HÃY NÂNG CẤP ANH HÙNG CỦA BẠN BẰNG NÚT NÂNG CẤP";
    public const string Vn_Tip5 = "TÌM THÊM VẬT PHẨM TĂNG SỨC MẠNH VÀ TỐC ĐỘ TRONG NHIỆM VỤ";
    public const string Vn_Tip6 = "CHƠI MỖI NGÀY ĐỂ NHẬN NHỮNG PHẦN THƯỞNG HẤP DẪN";
    /// <summary>
    /// Asks the player to spin the lucky wheel every 10 minutes; the interval is written into the
    /// text itself.
    /// </summary>
    public const string Vn_Tip7 = "ĐỪNG QUÊN QUAY VÒNG QUAY MAY MẮN MỖI 10 PHÚT";
    public const string Vn_Tip8 = "VUI HƠN VỚI NÚT CHỤP MÀN HÌNH";
    /// <summary>
    /// Says the best score is the sum of the best scores of all levels.
    /// </summary>
    public const string Vn_Tip9 = "ĐIỂM CAO NHẤT LÀ TỔNG ĐIỂM CAO NHẤT CỦA TẤT CẢ CÁC MÀN";
    public const string Vn_Tip10 = "NÂNG CẤP ANH HÙNG ĐỂ MẠNH HƠN";
}
