<!-- マネーパートナーズ 金融機関検索のスタンドイン -->
<html><head><title>金融機関検索</title></head>
<body>
<form action="Financial.do?method=search" method="post">
<input type="text" name="searchName"><input type="text" name="searchBranch"><input type="submit" name="method" value="検索">
</form>
</body></html>
