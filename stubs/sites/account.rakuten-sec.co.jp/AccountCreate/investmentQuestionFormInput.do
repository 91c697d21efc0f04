<!-- 楽天証券 入力内容の確認のスタンドイン -->
<html><head><title>入力内容の確認</title></head>
<body>
<form action="/AccountCreate/applicationComplete.do" method="post">
<p>入力内容の確認</p>
<input type="submit" value="申込">
</form>
</body></html>
