<!-- ジョインベスト証券 勤務先入力のスタンドイン -->
<html><head><title>勤務先の入力</title></head>
<body>
<form action="HouseHolderSelectUnlisted.do" method="post">
<input type="hidden" name="office_kbn" value="1">
<input type="text" name="company_nm"><input type="text" name="office_dept"><input type="text" name="office_position"><input type="text" name="office_tel1"><input type="text" name="office_tel2"><input type="text" name="office_tel3"><input type="text" name="office_postcode1"><input type="text" name="office_postcode2">
<a href="ExAddressSelect.do" target="_blank"><img src="img/btn_search.gif" alt="住所を検索する"></a>
<input type="submit" value="次へ"></form>
</body></html>
