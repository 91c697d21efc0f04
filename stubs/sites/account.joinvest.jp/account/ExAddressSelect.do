<!-- ジョインベスト証券 住所検索（別ウィンドウ）のスタンドイン -->
<html><head><title>住所の検索</title></head>
<body>
<a href="ExAddressEntry.do" target="main">該当する住所を選ぶ</a>
</body></html>
