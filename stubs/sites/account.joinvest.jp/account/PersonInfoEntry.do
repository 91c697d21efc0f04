<!-- ジョインベスト証券 お客様情報入力のスタンドイン -->
<html><head><title>お客様情報の入力</title></head>
<body>
<form action="ExAddressEntry.do" method="post">
<input type="checkbox" name="agreement" value="1">同意する
<input type="text" name="customer_nm_kj_sei"><input type="text" name="customer_nm_kj_mei">
<input type="text" name="customer_nm_kn_sei"><input type="text" name="customer_nm_kn_mei">
<input type="text" name="postcode1"><input type="text" name="postcode2">
<a href="ExAddressSelect.do" target="_blank"><img src="img/btn_search.gif" alt="住所を検索する"></a>
<input type="text" name="tel1"><input type="text" name="tel2"><input type="text" name="tel3">
<input type="text" name="mobile_tel1"><input type="text" name="mobile_tel2"><input type="text" name="mobile_tel3">
<input type="text" name="fax1"><input type="text" name="fax2"><input type="text" name="fax3">
<input type="radio" name="birthday_era" value="1">明治 <input type="radio" name="birthday_era" value="2">大正 <input type="radio" name="birthday_era" value="3">昭和 <input type="radio" name="birthday_era" value="4">平成 <input type="radio" name="birthday_era" value="5">令和 
<input type="text" name="birthday_year">年<input type="text" name="birthday_month">月<input type="text" name="birthday_day">日
<input type="radio" name="sex_kbn" value="1">男性 <input type="radio" name="sex_kbn" value="2">女性 
<input type="radio" name="nationality_cd" value="1">日本 <input type="radio" name="nationality_cd" value="2">その他 
<input type="text" name="mail_address1">
<input type="radio" name="mail_send_agree_kbn" value="1">受け取る <input type="radio" name="mail_send_agree_kbn" value="0">受け取らない 
<input type="submit" value="次へ">
</form>
</body></html>
