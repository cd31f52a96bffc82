/*
 * Sets the text of one UI Text element once at startup, choosing a message by the device's system
 * language and by the integer idClass set on this component. Start compares
 * Application.systemLanguage against Vietnamese, three Chinese variants, Japanese, Indonesian and
 * French in turn, then a switch on idClass inside the matching branch picks the string. A string
 * is written into the Text on the same GameObject only if one was picked. For any other language,
 * or an id with no case in that branch, the text authored in the scene stays as it is.
 */
using UnityEngine;
using UnityEngine.UI;

public class MultiLanguageTutorial : MonoBehaviour {

	/// <summary>
	/// Picks the message slot, set per instance in the Inspector. Each number means the same slot
	/// in every branch. Vietnamese, Chinese and Japanese handle 1 to 21, while Indonesian and
	/// French handle only 1 to 18.
	/// </summary>
	public int idClass;
	// Use this for initialization
	void Start () {

       
		// An empty string marks that no message was chosen. The length test at the end relies on
		// it, so it must not start with any other value.
		var mText = string.Empty;
		
		// The branches are exclusive, so exactly one language table is used, or none. The language
		// is read only here in Start, so changing it while the game runs has no effect until the
		// component starts again.
		if (Application.systemLanguage == SystemLanguage.Vietnamese) {
			// The case numbers have to match the idClass values set on components in the scene.
			// Renumbering a case silently changes which text those components show.
			switch(idClass)
			{
			case 1:
				mText = "Hộp Elite có rất nhiều giá trị.\n Chúng chứa nhiều pacecraft cards.\nNếu bạn cần thêm sức mạnh hãy vào elite boxes";
				break;
			case 2:
				mText = "Xin chào Tướng Quân!\nHãy di chuyển ngón tay để điều khiển phi thuyền";
				break;
			case 3:
				mText = "NGUY HIỂM ! Có rất nhiều thiên thạch đằng trước sử dụng phi hành đoàn sẽ giúp Tướng Quân phá hủy chúng!!!";
				break;
			case 4:
				mText = "Tướng Quân có thể sử dụng phi hành đoàn trợ giúp  ! Click vào đây để thấy phi hành đoàn.";
				break;
			case 5:
				mText = "RẤT TỐT !\nBây giờ Ngài hãy sử dụng tên lửa từ phi thuyền!\nClick vào đây để sử dụng.";
				break;
			case 6:
				mText = "NGUY HIỂM ! Có 1 con Boss nhỏ đang tấn công với nhiều loại vũ khí. Sử dụng tất cả vũ khí để chiến đấu !";
				break;
			case 7:
				mText = "Tướng Quân! Hãy nâng cấp Phi thuyền để có sức mạnh lớn hơn! Giết hết kẻ địch ! Bảo vệ thiên hà và trái đất.";
				break;
			case 8:
				mText = "BẠN KHÔNG CÓ ĐỦ CRYSTAL !";
				break;
			case 9:
				mText = "CỨU TÔI !";
				break;
			case 10:
				// Ids 9 and 10 have the same text inside each language branch, so both slots show
				// the same message.
				mText = "CỨU TÔI !";
				break;
			case 11:
				mText = "BẠN CÓ MUỐN TRỞ LẠI MENU ?";
				break;
			case 12:
				mText = "Phi thuyền đã được sửa chữa!";
				break;
			case 13:
				mText = "Bỏ Qua";
				break;
			case 14:
				mText = "Xin chào tướng quân! Rất vui được gặp ngày!";
				break;
			case 15:
				mText = "Một sức mạnh hoàn hảo khi bạn cần. Nó sẽ mang lại sức mạnh lớn cho Tướng Quân!";
				break;
			case 16:
				mText = "Xem Video nhận 2 crystal";
				break;
			case 17:
				mText = "Nhập Gift code để nhận quà";
				break;
			case 18:
				mText = "Vô Hạn";
				break;
            // Cases 19 to 21 appear only in the Vietnamese, Chinese and Japanese tables. The other
            // two tables send these ids to default.
            case 19:
                mText = "Bạn sẽ chiến đấu với 1 người khác. Người chơi có số điểm cao hơn sau khi kết thúc sẽ là người chiến thắng và sẽ có số tiền thưởng bằng số tiền cược.";
                break;
            case 20:
                mText = "Bạn sẽ chiến đấu với 3 người khác. Người chơi có số điểm cao hơn sau khi kết thúc sẽ là người chiến thắng và sẽ có số tiền thưởng bằng số tiền cược.";
                break;
            case 21:
                // The 60, 30 and 10 percent split is display text only. Nothing here computes any
                // payout.
                mText = "Bạn sẽ chiến đấu với 9 người khác. Người chơi có số điểm cao hơn sau khi kết thúc sẽ là người chiến thắng. Người thắng đầu sẽ nhận 60% tổng tiền cược \n Người về nhì sẽ được 30% tổng số tiền cược \n người về thứ 3 sẽ được 10% tổng tiền cược!";
                break;
            // An id outside the handled range leaves mText empty, so the Text keeps its existing
            // content.
            default:
				break;
			}
		} else if ( Application.systemLanguage == SystemLanguage.Chinese
		           || Application.systemLanguage == SystemLanguage.ChineseTraditional
		           || Application.systemLanguage == SystemLanguage.ChineseSimplified) {
			
			// A single table serves Chinese, ChineseTraditional and ChineseSimplified, because the
			// three enum values are joined with OR in the condition above.
			switch(idClass)
			{
			case 1:
				mText = "精英盒甚至更有价值。\n它们包含更多的航天器卡。\n如果你需要一些额外的火力，精英盒子是要走的路";
				break;
			case 2:
				mText = "你好陆军！\n请移动你的手指来控制飞船";
				break;
			case 3:
				mText = "危险！ 前面有很多流星使用机组人员来帮助泉将摧毁他们！";
				break;
			case 4:
				mText = "将军泉可以使用帮助组员！ 点击这里查看船员。";
				break;
			case 5:
				mText = "非常好！\n现在用飞船上的火箭!\n点击这里使用.";
				break;
			case 6:
				mText = "危险！一个小老板正在用各种武器攻击. 使用所有武器来打！";
				break;
			case 7:
				mText = "将军泉！升级工艺有更大的力量！杀死所有的敌人！ 保卫星系和地球。";
				break;
			case 8:
				mText = "你没有任何晶体！";
				break;
			case 9:
				mText = "救我 !";
				break;
			case 10:
				mText = "救我 !";
				break;
			case 11:
				mText = "你想回来 MENU ?";
				break;
			case 12:
				mText = "这艘船被修好了!";
				break;
			case 13:
				mText = "跳过通行证";
				break;
			case 14:
				mText = "船长你好！ 很高兴见到你！";
				break;
			case 15:
				mText = "当你最需要它的时候，一个完美的加电为你最需要的时候提供完美的加电";
				break;
			case 16:
				mText = "看广告得到2晶体";
				break;
			case 17:
				mText = "输入您的礼物代码以接收礼物";
				break;
			case 18:
				// This case keeps the English word, so a Chinese device shows it untranslated for
				// id 18. The French table does the same.
				mText = "ENDLESS";
				break;
            case 19:
                mText = "你会打另一个人。 在结束后得分较高的玩家将成为赢家，奖金金额等于下注金额";
                break;
            case 20:
                mText = "您将与其他3名球员进行战斗，完成后得分更高的球员将成为赢家，奖金金额等于下注金额。";
                break;
            case 21:
                mText = "您将与其他9名获胜后获得更高分数的球员一争高下。”第一名获胜者将获得总利益的60％。\n 第二名获胜者将获得总数的 30％ \n  第三名投注将是总投注的10％！";
                break;
            default:
				break;
			}
		} else if ( Application.systemLanguage == SystemLanguage.Japanese ) {
			
			// Unlike the Vietnamese and Chinese tables, cases 9 and 10 here hold a different
			// message from the one used there.
			switch(idClass)
			{
			case 1:
				mText = "エリートボックスはさらに価値があります。\n彼らははるかに多くの宇宙船カードを含んでいます。\nあなたが余分な火力を必要としているなら、エリートボックスが道のりです";
				break;
			case 2:
				mText = "こんにちは軍隊！\nあなたの指を宇宙船を制御するために移動してください";
				break;
			case 3:
				mText = "危険！ 正面には、クアンが将軍たちを破壊するのを助けるために乗組員を使用する多くの流星がある！";
				break;
			case 4:
				mText = "一般的なクアンは助けの乗組員を使用することができます！ 乗組員を見るにはここをクリックしてください。";
				break;
			case 5:
				mText = "非常に良い！\nあなたは宇宙船からロケットを使用して！\nここに使用する。";
				break;
			case 6:
				mText = "危険！ 小さなボスが様々な武器で攻撃しています。 すべての武器を使って戦う！";
				break;
			case 7:
				mText = "一般的なクアン！ より大きな力を持つように工芸品をアップグレードしてください！ すべての敵を殺す！ 銀河と地球を守ってください。";
				break;
			case 8:
				mText = "あなたはどんな結晶も持っていません！";
				break;
			case 9:
				mText = "私の友達";
				break;
			case 10:
				mText = "私の友達";
				break;
			case 11:
				mText = "メニューを元に戻しますか？";
				break;
			case 12:
				mText = "海賊は修理されました！";
				break;
			case 13:
				mText = "スキップ";
				break;
			case 14:
				mText = "こんにちはキャプテン！ はじめまして！";
				break;
			case 15:
				mText = "あなたが最も必要とするときのための完璧なパワーアップあなたが最も必要とするときのための完璧なパワーアップ";
				break;
			case 16:
				mText = "時計の広告は2クリスタルを得る";
				break;
			case 17:
				mText = "ギフトを受け取るギフトコードを入力してください";
				break;
			case 18:
				mText = "無限";
				break;
            case 19:
                mText = "あなたは他の人と戦うでしょう。 終了後に高い得点を獲得したプレイヤーは勝者となり、賭け金額と同じボーナス額になります。";
                break;
            case 20:
                mText = "あなたは3人の他のプレイヤーと戦います。終了後に高い得点を獲得したプレーヤーは、勝者となり、賭け金額と同じボーナス額になります。";
                break;
            case 21:
                mText = "終了後に得点が高い他の9人のプレイヤーと戦うことになります。最初の勝者は総ステークの60％を受け取ります。\n 2番目の勝者は合計の30％を受け取ります。 \n 3位ベットは合計ベットの10％になります！";
                break;
            default:
				break;
			}
		} else if ( Application.systemLanguage == SystemLanguage.Indonesian ) {
			
			// There are no cases 19 to 21 in this table. For example, idClass 20 on an Indonesian
			// device reaches default, and the scene text stays as authored.
			switch(idClass)
			{
			case 1:
				mText = "Kotak-kotak Elite bahkan lebih berharga.\nMereka berisi kartu wahana antariksa yang jauh lebih tinggi.\nJika Anda membutuhkan tambahan tenaga api, kotak elit adalah cara untuk pergi";
				break;
			case 2:
				mText = "Halo Pahlawan!\nTolong gerakkan jari Anda untuk mengendalikan pesawat ruang angkasa";
				break;
			case 3:
				mText = "BERBAHAYA! Ada banyak meteor di depan yang menggunakan kru untuk membantu Jenderal Quan menghancurkannya !!!";
				break;
			case 4:
				mText = "Jenderal Quan bisa menggunakan kru bantuan! Klik disini untuk melihat kru.";
				break;
			case 5:
				mText = "Sangat bagus!\nDo Anda menggunakan roket dari pesawat ruang angkasa! \nClick di sini untuk digunakan.";
				break;
			case 6:
				mText = "BERBAHAYA! Seorang bos kecil menyerang dengan berbagai senjata. Gunakan semua senjata untuk melawan!";
				break;
			case 7:
				mText = "Jenderal Quan! Upgrade kerajinan untuk memiliki kekuatan yang lebih besar! Bunuh semua musuh Pertahankan galaksi dan bumi.";
				break;
			case 8:
				mText = "ANDA TIDAK KRISTAL !";
				break;
			case 9:
				mText = "TEMAN SAYA !";
				break;
			case 10:
				mText = "TEMAN SAYA !";
				break;
			case 11:
				mText = "ANDA INGIN KEMBALI MENU ?";
				break;
			case 12:
				mText = "Pesawat itu diperbaiki!";
				break;
			case 13:
				mText = "Melewatkan";
				break;
			case 14:
				mText = "Halo, kapten! Senang bertemu denganmu!";
				break;
			case 15:
				mText = "Kekuatan yang sempurna untuk saat Anda membutuhkannya Daya yang sempurna untuk saat Anda sangat membutuhkannya";
				break;
			case 16:
				mText = "iklan tonton mendapatkan 2 kristal";
				break;
			case 17:
				mText = "Masukkan kode hadiah Anda untuk menerima Hadiah";
				break;
			case 18:
				mText = "TANPA AKHIR";
				break;
			// This is also reached for ids 19 to 21, as explained above.
			default:
				break;
			}
		} else if (Application.systemLanguage == SystemLanguage.French) {

			// Same layout as the Indonesian table, with ids 1 to 18 and default for the rest.
			switch (idClass) {
			case 1:
				mText = "Les boîtes Elite sont encore plus utiles.\nIls contiennent beaucoup plus de cartes spatiales.\nSi vous avez besoin d'une puissance de feu supplémentaire, les boîtes d'élite sont la voie à suivre";
				break;
			case 2:
				mText = "Bonjour Armée! \nPlease déplacez votre doigt pour contrôler le vaisseau spatial";
				break;
			case 3:
				mText = "DANGER! Il y a beaucoup de météores à l'avant qui utilisent l'équipe pour aider le Général Quan à les détruire !!!";
				break;
			case 4:
				mText = "Général Quan peut utiliser l'équipe d'aide! Cliquez ici pour voir l'équipage.";
				break;
			case 5:
				mText = "Très bien! \nVous utilisez un missile du dirigeable \nCliquez ici pour l'utiliser.";
				break;
			case 6:
				mText = "DANGER! Un petit boss attaque avec une variété d'armes. Utilisez toutes les armes pour se battre!";
				break;
			case 7:
				mText = "Général Quan! Améliorez le vaisseau pour avoir plus de puissance! Tuez tous les ennemis! Défendre la galaxie et la terre.";
				break;
			case 8:
				mText = "VOUS N'ÊTES PAS CRISTAL !";
				break;
			case 9:
				mText = "SAUVE-MOI!";
				break;
			case 10:
				mText = "SAUVE-MOI !";
				break;
			case 11:
				mText = "Vous voulez revenir MENU ?";
				break;
			case 12:
				mText = "L'engin a été réparé!";
				break;
			case 13:
				mText = "Sauter";
				break;
			case 14:
				mText = "Bonjour capitaine! Ravi de vous rencontrer!";
				break;
			case 15:
				mText = "Une mise sous tension parfaite lorsque vous en avez le plus besoin Une mise sous tension parfaite lorsque vous en avez le plus besoin";
				break;
			case 16:
				mText = "regarder les annonces obtenir 2 cristal";
				break;
			case 17:
				mText = "Entrez votre code cadeau pour recevoir le cadeau";
				break;
			case 18:
				mText = "ENDLESS";
				break;
			// As in the other tables, an unhandled id leaves mText empty, and the assignment below
			// is skipped.
			default:
				break;
			}
		}
		// The Text component is looked up only when a string was picked, so objects left on their
		// authored text don't need one. If a string was picked and the GameObject has no Text,
		// GetComponent returns null and the assignment throws a NullReferenceException.
		if(mText.Length>0) 	GetComponent<Text>().text = mText;
        
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
