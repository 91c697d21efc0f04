<!-- 楽天証券 支店検索（別ウィンドウ）のスタンドイン -->
<html><head><title>支店検索</title></head>
<body>
<form action="">
<input type="text" name="branchName"><input type="submit" value="検索">
<input type="button" name="back" value="戻る">
</form>
</body></html>
