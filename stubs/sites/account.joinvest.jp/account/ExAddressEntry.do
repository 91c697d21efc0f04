<!-- ジョインベスト証券 住所入力のスタンドイン -->
<html><head><title>住所の入力</title></head>
<body>
<form action="OccupationEntry.do" method="post">
<input type="text" name="search_sub_address_kj1"><input type="text" name="search_sub_address_kj2"><input type="text" name="search_sub_address_kn1"><input type="text" name="search_sub_address_kn2">
<input type="submit" value="次へ"></form>
</body></html>
