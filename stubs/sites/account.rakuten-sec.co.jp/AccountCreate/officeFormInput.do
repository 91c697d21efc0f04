<!-- 楽天証券 出金先金融機関のスタンドイン -->
<html><head><title>出金先金融機関</title></head>
<body>
<form action="/AccountCreate/paymentBankFormInput.do" method="post">
<input type="radio" name="accountBean.bankCode" value="-1">検索して入力 <input type="radio" name="accountBean.bankCode" value="0">ゆうちょ銀行 
<input type="radio" name="accountBean.depositItem" value="1">普通 <input type="radio" name="accountBean.depositItem" value="2">当座 
<input type="text" name="accountBean.accountNo">
<input type="submit" value="次へ">
</form>
<form action="bankSearchFormInit.do?accountType=0" target="bankSearch"><input type="submit" name="selectBank" value="金融機関を検索"></form>
<form action="bankBranchSearchFormInit.do" target="bankSearch"><input type="submit" name="selectBranch" value="支店を検索"></form>
</body></html>
