<!-- DMM FX 入力内容確認のスタンドイン -->
<html><head><title>入力内容の確認</title></head>
<body>
<form action="accountOpenPersonal.do?firstMethod=add" method="post"><p>入力内容の確認</p><input type="submit" value="登録する"></form>
</body></html>
