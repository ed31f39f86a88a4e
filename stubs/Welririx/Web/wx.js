// Stand-in for the Welririx platform: the client script. Posts rule calls and applies the commands answered.
var wx = (function () {
	var me = { i: null, w: 0, h: '', key: '' };

	function $(id) { return document.getElementById(id) || document.querySelector('[id$="_' + id + '"]'); }
	function wrap(e) { return document.getElementById(e.id + '_w') || e; }
	function enc(s) { return encodeURIComponent(s == null ? '' : s); }

	function val(e) {
		var t = e.getAttribute('data-wx');
		if (t == 'CheckBox') return e.checked ? 'true' : 'false';
		if (t == 'TabPane') return e.getAttribute('data-sel');
		if (t == 'Grid') {
			var k = [], r = e.querySelectorAll('tr.sel');
			for (var i = 0; i < r.length; i++) k.push(r[i].getAttribute('data-k'));
			return k.join(',');
		}
		return e.value;
	}

	// A rule call: instance id, window, rule, source id and every control value of the window.
	function call(rule, src, arg) {
		var m = document.querySelectorAll('.wxvm');
		for (var i = 0; i < m.length; i++) m[i].parentNode.removeChild(m[i]);
		var p = ['wxi=' + enc(me.i), 'wxw=' + me.w, 'rule=' + enc(rule), 'src=' + enc(src)];
		if (arg != null) p.push('arg=' + enc(arg));
		var v = document.querySelectorAll('[data-v]');
		for (var j = 0; j < v.length; j++) p.push(enc(v[j].id) + '=' + enc(val(v[j])));
		var x = new XMLHttpRequest();
		x.open('POST', me.h, false);
		x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
		x.send(p.join('&'));
		if (x.status != 200) box('The server answered ' + x.status + '.');
		else run(JSON.parse(x.responseText));
	}

	// The window (this one or an opener) whose key a command names.
	function find(key) {
		for (var x = window, n = 0; key != null && x && n < 20; n++) {
			try { if (x.wx && x.wx.key == key) return x; x = x.opener; } catch (e) { break; }
		}
		return key == null ? window : null;
	}

	function run(cs) {
		var close = [];
		for (var i = 0; i < cs.length; i++) {
			var t = find(cs[i].w);
			if (!t) continue;
			if (cs[i].c == 'close') { if (close.indexOf(t) < 0) close.push(t); }
			else t.wx.apply(cs[i]);
		}
		if (close.indexOf(window) > 0) close.push(close.splice(close.indexOf(window), 1)[0]);
		for (var j = 0; j < close.length; j++) {
			close[j].close();
			if (!close[j].closed) close[j].location.href = me.h;
		}
	}

	function box(msg, yesno, id) {
		var d = document.createElement('div');
		d.className = 'wxmb';
		d.style.cssText = 'position:fixed;left:15%;top:15%;z-index:99;background:#fff;border:2px solid #555;padding:12px;max-width:70%';
		var p = document.createElement('pre');
		p.style.whiteSpace = 'pre-wrap';
		p.textContent = msg;
		d.appendChild(p);
		(yesno ? ['Yes', 'No'] : ['OK']).forEach(function (a) {
			var b = document.createElement('button');
			b.type = 'button';
			b.textContent = a;
			b.onclick = function () { d.parentNode.removeChild(d); if (id) call('wx:mb', id, a); };
			d.appendChild(b);
		});
		document.body.appendChild(d);
	}

	function apply(c) {
		var e = c.id ? $(c.id) : null, w;
		switch (c.c) {
			case 'val':
				if (!e) break;
				if (e.type == 'checkbox') e.checked = c.v === true || c.v == 'true';
				else if (e.tagName == 'SPAN' || e.tagName == 'DIV') e.textContent = c.v;
				else e.value = c.v;
				break;
			case 'attr':
				if (!e) break;
				w = wrap(e);
				if (c.attr == 'Visible') w.style.display = c.v ? '' : 'none';
				else if (c.attr == 'Required') { if (c.v) e.setAttribute('data-req', '1'); else e.removeAttribute('data-req'); }
				else if (c.attr == 'Enabled') {
					var f = [e].concat([].slice.call(w.querySelectorAll('input,select,textarea,button')));
					for (var i = 0; i < f.length; i++) f[i].disabled = !c.v;
				}
				break;
			case 'btn':
				w = e && e.querySelector('[data-btn="' + c.btn + '"]');
				if (w) w.disabled = c.v;
				break;
			case 'acv':
				w = e && wrap(e).querySelector('[data-cmd="' + c.cmd + '"]');
				if (w) w.style.display = c.v ? '' : 'none';
				break;
			case 'vmsg':
				w = document.createElement('span');
				w.className = 'wxvm';
				w.style.color = 'red';
				w.textContent = ' ' + c.msg;
				(e ? wrap(e) : document.forms[0]).appendChild(w);
				break;
			case 'mb': box(c.msg, c.yesno, c.box); break;
			case 'status': box(c.msg); break;
			case 'grid': if (e) e.tBodies[0].innerHTML = c.html; break;
			case 'open': window.open(c.url, '_blank', 'width=' + c.width + ',height=' + c.height + ',resizable=yes,scrollbars=yes'); break;
			case 'nav': location.href = c.url; break;
		}
	}

	function click(ev) {
		var t = ev.target, i, r;
		var tr = t.closest('tr[data-k]');
		if (tr) {
			var g = tr.closest('table');
			if (!g.getAttribute('data-multi')) {
				var s = g.querySelectorAll('tr.sel');
				for (i = 0; i < s.length; i++) if (s[i] != tr) s[i].classList.remove('sel');
			}
			tr.classList.toggle('sel');
			if ((r = g.getAttribute('data-rule'))) call(r, g.id);
			return;
		}
		var tab = t.closest('[data-tab]');
		if (tab) {
			var p = tab.closest('[data-wx="TabPane"]'), b = p.querySelectorAll('[data-tab]');
			for (i = 0; i < b.length; i++) {
				b[i].className = b[i] == tab ? 'on' : '';
				document.getElementById(b[i].getAttribute('data-tab')).style.display = b[i] == tab ? '' : 'none';
			}
			p.setAttribute('data-sel', tab.textContent);
			if ((r = p.getAttribute('data-rule'))) call(r, p.id);
			return;
		}
		var m = t.closest('[data-menu]');
		if (m) {
			m.nextSibling.style.display = m.nextSibling.style.display == 'none' ? '' : 'none';
			return;
		}
		var btn = t.closest('button[data-rule]');
		if (btn && !btn.disabled) {
			var l = btn.closest('.wxmenu');
			if (l) l.style.display = 'none';
			call(btn.getAttribute('data-rule'), btn.getAttribute('data-src') || btn.id);
		}
	}

	function change(ev) {
		var t = ev.target;
		if (t.tagName != 'BUTTON' && t.getAttribute('data-rule')) call(t.getAttribute('data-rule'), t.id);
	}

	me.init = function (i, w, h, cs) {
		me.i = i;
		me.w = w;
		me.h = h;
		me.key = i + '.' + w;
		var f = document.forms[0];
		if (f) f.onsubmit = function () { return false; };
		document.addEventListener('click', click);
		document.addEventListener('change', change);
		var st = document.createElement('style');
		st.textContent = 'tr.sel{background:#cde}.wxgrid{border-collapse:collapse}.wxgrid td,.wxgrid th{border:1px solid #bbb;padding:2px 6px}.wxtabs button.on{font-weight:bold}[data-req]{background:#ffd}';
		document.head.appendChild(st);
		run(cs);
	};
	me.apply = apply;
	me.call = call;
	return me;
})();
